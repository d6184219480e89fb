/*
 * Places up to four raid boss stand-up images on the pre-battle screen. Initialize gathers the
 * non-zero boss member ids. Then, as one step of the caller's task queue, it loads a position
 * table from JSON and gives each boss an image, a texture and an offset.
 */
using Donuts;
using Donuts.Common;
using Donuts.Datas;
using NetworkModel;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// JSON layout of one placement: position, scale, and a type that selects the odd or even set.
/// </summary>
public class PreBossRaidCharaPosition
{
	public class Loader
	{
		[JsonField]
		public RaidBattleReady SRaidBattleReady { get; private set; }
	}

	public class RaidBattleReady
	{
		[JsonField]
		public PreBossRaidCharaPosition[] members { get; private set; }
	}

	[JsonField]
	public string type { get; private set; }
	[JsonField]
	public int hCenter { get; private set; }
	[JsonField]
	public int top { get; private set; }
	[JsonField]
	public int zIndex { get; private set; }
	[JsonField]
	public float scale { get; private set; }
	[JsonField]
	public bool visible { get; private set; }
}

public class PreBossRaidChara : MonoBehaviour
{
	[SerializeField]
	private RawImage[] images;

	public void Initialize(TaskQueue task, RaidBossForRaidBossBattle info)
	{
		var bossIds = new List<long>();

		if (info.bossMemberId1 != 0)
			bossIds.Add(info.bossMemberId1);
		if (info.bossMemberId2 != 0)
			bossIds.Add(info.bossMemberId2);
		if (info.bossMemberId3 != 0)
			bossIds.Add(info.bossMemberId3);
		if (info.bossMemberId4 != 0)
			bossIds.Add(info.bossMemberId4);

		task.Enqueue(() => {
			SingletonMonoBehaviour<ResourceManager>.Instance.LoadJson<PreBossRaidCharaPosition.Loader>("literal_alter_map", (d) => {
				// Only a single boss uses the odd set; counts of 2, 3 and 4 all use even.
				string type = bossIds.Count % 2 == 0 || bossIds.Count == 3 ? "even" : "odd";
				var positions = d.SRaidBattleReady.members.Where(m => m.type == type).ToList();
				var t = new TaskQueue();
				// The i-th boss takes images[i] and positions[i], so both must hold at least as
				// many entries as there are bosses.
				for (int i = 0; i < bossIds.Count; i++)
				{
					var img = images[i];
					img.gameObject.SetActive(true);
					string fileName = CardMaster.GetStandUpIllustFileName(bossIds[i]);
					t.EnqueueLoadTexture(fileName, (tex) => {
						img.texture = tex;
					});
					var cp = positions[i];
					// Offsets are added to the current local position, with the horizontal centre
					// doubled and top negated. For example, hCenter 40 and top 100 move the image
					// by (80, -100).
					img.transform.AddLocalPosition(cp.hCenter * 2, -cp.top, 0);
					img.transform.SetLocalScale(cp.scale);
				}
				// The outer queue advances only after this inner queue has loaded every texture.
				t.Enqueue(task.Next);
				t.Start();
			});
		});
	}
}
