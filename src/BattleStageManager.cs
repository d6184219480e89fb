/*
 * Shows the battle stage menu: Start queues a MessageBar, requests the stage list, copies the
 * returned user status into Player, and turns each stage into a carousel banner with its own
 * button group before startTask runs. A banner's callback writes the stage description to the bar
 * and switches to the group at that stage's index; the indexes line up because ToArray builds the
 * groups in stage order.
 */
using UnityEngine;
using UnityEngine.UI;
using NetworkModel;
using System;
using Donuts;
using System.Linq;
using System.Collections.Generic;


public class BattleStageManager : SubSceneBase {

	[SerializeField] BannerCarousel carousel;
	[SerializeField] StatusGauges gauges;
	[SerializeField] ButtonGroupManager buttonGroupManager;
	MessageBar msgBar;

	protected override Title title { get { return Title.BattleStage; } }

	enum Type {
		Raid = 1,
		UserBattle = 2,
	}

	// Use this for initialization
	void Start() {
		MessageBar.CreateInstance(initTask, m => {
			msgBar = m;
			msgBar.transform.SetParent(transform, false);
		});

		var request = makeSceneRequest<ResStageBattleTop>();
		request.OnSuccess += (res) => {
			Copier.CopyProperty(res.userStatus, Player.Instance.UserStatus);
			carousel.SetData(initTask, 0, stageToBanner(res.stageList));
			startTask();
		};
		StartCoroutine(request.Connect());
	}

	Banner[] stageToBanner(Stage[] stages) {
		return stages.Select(stage => {
			// stageType 1 marks a boss stage: it gets no battle-history button, and its banner
			// leads to ScoutTop instead of StageBattleTop.
			var isBossStage = stage.stageType == 1;
			var buttonCreators = new List<Action<CommandButton>>();
			if(!isBossStage) {
				buttonCreators.Add(button => {
					button.ChangeType(Title.BattleStage, CommandButton.Type.BattleHistory);
					button.LoadOnTap(SubScene.BattleLog);
				});
			}
			buttonCreators.Add(button => button.SetRanking());
			buttonGroupManager.AddButtonGroup(initTask, buttonCreators.ToArray());

			return new Banner(stage.bannerPath, isBossStage ? SubScene.ScoutTop : SubScene.StageBattleTop,
			() => {
				msgBar.UpdateText(stage.description);
				buttonGroupManager.SwitchGroup(stages.FirstIndexOf(s => s == stage));
			});
		}).ToArray();
	}
}
