/*
 * Attack selection screen. Start requests the attack list and, when it succeeds, shows the first
 * event unit's name, stats and card icons. It also wires the unit button to the unit editor and
 * queues the battle list build before starting the init task.
 */
using Donuts;
using Donuts.Network;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;
using System.Linq;

public class PerforMatchAttackSelectManager : PerforMatchSubSceneBase {
	const int UnitNumberWidth = 15;

	[SerializeField] private Text unitName;
	[SerializeField] private ImageString unitAtk;
	[SerializeField] private ImageString unitHp;
	[SerializeField] private ImageString unitCp;
	[SerializeField] private RawImage[] unitIcons;
	[SerializeField] private Button unitButton;

	[SerializeField] private AttackSelectListManager listManager;

	private void Start() {
		var req = makeSceneRequest<NetworkModel.ResTeamBattleGetAttackList>();
		req.OnSuccess += initialize;
		StartCoroutine(req.Connect());
	}

	private void initialize(NetworkModel.ResTeamBattleGetAttackList res) {
		setupBackButton(false);
		setupHomeButton();
		setupUnitTypeIcon();

		//重要
		//ここから
		unitAtk.Initialize(ImageString.Type.LiveStageUnit);
		unitHp.Initialize(ImageString.Type.LiveStageUnit);
		unitCp.Initialize(ImageString.Type.LiveStageUnit);
		unitAtk.Width = UnitNumberWidth;
		unitHp.Width = UnitNumberWidth;
		unitCp.Width = UnitNumberWidth;

		// Reads entry 0 of UserEventUnitList, so that list must not be empty when the response
		// arrives.
		var unit = Player.Instance.UserEventUnitList[0];
		unitName.text = unit.unitName;
		unitAtk.SetText(unit.GetTotalAtk());
		unitHp .SetText(unit.GetTotalHP());
		unitCp .SetText(unit.GetTotalCost());

		//お気に入りユニットのアイコン一覧表示
		for (int i = 0; i < unitIcons.Length; i++) {
			// k copies the loop variable, because a for loop's variable is shared across
			// iterations and the load callbacks run later.
			var k = i;
			// Icon slot k shows the card at position k + 1, with 1 as the first argument;
			// positions start at 1, not 0.
			string url = unit.GetCardFromPosition(1, k + 1).UserCard.Master.GetCardFaceFileName();
			initTask.EnqueueLoadTexture(url, t => unitIcons[k].texture = t);
		}
		unitButton.onClick.AddListener(() => {
			//アイコンタップ(ユニット編成へ)
			var param = new PerforMatchUnitLoadParameters(false);
			SceneManager.Instance.LoadSubScene(SubScene.PerforMatchUnit, param, false, false);
		});
		unitButton.AddTapSE();
		//ここまで
		//重要

		initTask.Enqueue(() => {
			//定例バトルリスト表示
			var list = res.teamBattleAttackList.Select(d => new AttackSelectListData(d)).ToList();
			// MakeList receives initTask.Next, so the queue moves on only when the list build
			// reports back.
			listManager.MakeList(list, initTask.Next);
		});

		startTask(null);
	}
}
