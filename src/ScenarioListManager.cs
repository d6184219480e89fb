/*
 * Tabbed scenario list manager that shows the picked entry's screenshot. SetUp queues the voice
 * mark sprite and a no-data image, which is shown first. Switch clears cached textures before
 * changing tabs. Picking an entry loads its screenshot if needed and shows it, scaled down and
 * shifted for mail entries. Deciding hands control to the entry's own OnDecide.
 */
using System.Collections.Generic;
using UnityEngine;
using Donuts;
using Donuts.Common;

public class ScenarioListManager : TabListManagerBase<ScenarioListData, ScenarioScrollList>
{
	// Tab IconImage
	public Sprite VoiceMark;

	[SerializeField]
	private UnityEngine.UI.RawImage screenShot;

	[SerializeField]
	private Transform screenShotTransform;

	private const float ScreenShotScaleForMail = 0.9f;
	private const int ScreenShotPositionYForMail = -100;

	// No Data(没有状态下的截图)
	private Texture2D screenShotForNoData;

	public override void SetUp(TaskQueue queue, List<List<ScenarioListData>> dataList)
	{
		queue.EnqueueLoadSprite(SpriteID.VoiceMark, s=> { VoiceMark = s; });
		queue.EnqueueLoadTexture("scenario_ep00.png", t => {
			screenShotForNoData = t;
			setTexture(screenShotForNoData, 1f, 0);
		});

		base.SetUp(queue, dataList);
		screenShotTransform = screenShot.transform;
	}

	public override void Switch(int index, System.Action callback = null, bool animationFlg = true, int pickupId = 0)
	{
		// ロードリストが0の場合、NoDataの画像に変更
		if (dataList[index].Count == 0)
		{
			// For an empty tab, the no-data image is restored after the switch completes, in
			// addition to any callback passed in.
			callback += () => setTexture(screenShotForNoData, 1f, 0);
		}
		// Drops every entry's texture and the resource cache, so entries picked in the new tab
		// load their screenshots again.
		clearCache();
		base.Switch(index, callback, animationFlg, pickupId);
	}

	public override void OnPickup(ScenarioListData nodeData)
	{
		base.OnPickup(nodeData);

		TaskQueue queue = new TaskQueue();

		if (nodeData.ScreenShot == null)
		{
			// 現状についてこないが、事前ロードする場合はこっち
			nodeData.PreLoad(queue);
		}

		queue.Enqueue(() =>
		{
			if (nodeData.ScreenShot != null)
			{
				// Mail entries are drawn at 90% scale and 100 units lower; other entries at full
				// size at y 0.
				var scale = nodeData.IsMail ? ScreenShotScaleForMail : 1f;
				var positionY = nodeData.IsMail ? ScreenShotPositionYForMail : 0;
				setTexture(nodeData.ScreenShot, scale, positionY);
			}
			queue.Next();
		});

		queue.Start();
	}

	private void setTexture(Texture2D texture, float scale, int positionY)
	{
		screenShot.texture = texture;
		screenShot.SetNativeSize();
		screenShotTransform.SetLocalScale(scale);
		screenShotTransform.SetLocalPositionY(positionY);
	}

	public override void OnDecide(ScenarioListData nodeData)
	{
		base.OnDecide(nodeData);

		nodeData.OnDecide();
	}

	private void clearCache()
	{
		// Nothing to release before a list has been set up.
		if (listDatas == null) { return; }
		foreach (var listData in listDatas)
		{
			listData.UnLoad();
		}

		SingletonMonoBehaviour<ResourceManager>.Instance.ClearCache();
		Resources.UnloadUnusedAssets();
	}
}
