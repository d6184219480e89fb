/*
 * Shows the result screen after a battle: Start reads the BattleLoadParameter held by SceneManager
 * and fills the caution, reward, win/lose and reward-item widgets by queuing sprite loads and
 * steps on the shared initTask. It then builds the command buttons for the battle type. The button
 * builders read param, result and didWin, which Start sets first, and some of them clear
 * hasMyPageButton, which backs the hasMyPageBtn override. The callback given to startTask tells
 * the tutorial the scene has loaded and plays the level-up animation when the result says so.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Donuts;
using UnityEngine;
using NetworkModel;
using Donuts.Network;

public class BattleResultManager : SubSceneBase {
	/// <summary>
	/// Character image names for AdvChara.SetChara; showWinOrLose picks one by didWin.
	/// </summary>
	const string CharacterWinImage = "adv_chara_002_05_01";
	const string CharacterLoseImage = "adv_chara_002_03_05";

	[SerializeField] ButtonGroupManager buttonGroupManager;
	[SerializeField] RewardItemListManager listManager;
	[SerializeField] UnityEngine.UI.Image cautionItem;
	[SerializeField] UnityEngine.UI.Image cautionRule;
	[SerializeField] UnityEngine.UI.Image frameReward;
	[SerializeField] UnityEngine.UI.Text rewardExp;
	[SerializeField] UnityEngine.UI.Text nextExp;
	[SerializeField] UnityEngine.UI.Text rewardMoney;
	[SerializeField] UnityEngine.UI.Text totalMoney;
	[SerializeField] UnityEngine.UI.Image winOrLoseWord;
	[SerializeField] AdvChara winOrLoseChar;
	[SerializeField] FriendMessageManager friendMessageManager;
	[SerializeField] FriendRequestManager friendRequestManager;
	[SerializeField] LevelUpAnimationManager levelUp;
	[SerializeField] BattleResultTutorial battleResultTutorial;

	BattleLoadParameter param;
	Result result;
	bool didWin;
	/// <summary>
	/// Starts true; only the scenario-win and legend branches of initButtonGroup change it.
	/// </summary>
	bool hasMyPageButton = true;

	protected override Title title { get { return Title.BattleResult; } }
	protected override bool hasBackBtn { get { return false; } }
	protected override bool hasMyPageBtn { get { return hasMyPageButton; } }

	void Start() {
		param = SceneManager.Instance.LoadParameter as BattleLoadParameter;
		result = param.response.Battle.Result;
		// The server sends winOrLose as an int, compared with WinOrLose.Win (1); any other value
		// counts as a loss.
		didWin = result.winOrLose == (int)WinOrLose.Win;

		setCaution();
		setReward();
		showWinOrLose();
		setRewardItem();

		initButtonGroup();

		// Everything above only queues work on initTask; the tutorial notice and the level-up
		// animation are handed to startTask instead.
		startTask(()=>{
			battleResultTutorial.SceneLoaded.Invoke();
			if(result.levelUpFlg){
				levelUp.Play(false);
			}
		});
	}

	void setCaution() {
		initTask.EnqueueLoadSprite(SpriteID.BattleCautionItem, s => {
			cautionItem.sprite = s;
			cautionItem.SetNativeSize();
		});
		initTask.EnqueueLoadSprite(SpriteID.BattleCautionRule, s=> {
			cautionRule.sprite = s;
			cautionRule.SetNativeSize();
		});
	}

	void setReward() {
		initTask.EnqueueLoadSprite(SpriteID.BattleResultFrameReward, s => {
			frameReward.sprite = s;
			frameReward.SetNativeSize();
		});

		// += appends the figure to the label's existing text; N0 gives a whole number with group
		// separators, e.g. 12345 becomes "12,345" in an English culture.
		nextExp.text += string.Format("{0:N0}", result.userStatus.exp);
		totalMoney.text += string.Format("{0:N0}", result.userStatus.money);

		// With no reward object the two reward labels keep their current text.
		if (result.reward != null) {
			rewardExp.text = "+" + string.Format("{0:N0}", result.reward.rewardExp);
			rewardMoney.text = "+" + string.Format("{0:N0}", result.reward.rewardMoney);
		}
	}

	void setRewardItem() {
		var datas = new List<RewardItemListData>();
		// A null rewardItemList still reaches MakeList as an empty list, so the queued step runs
		// either way.
		if (result.rewardItemList != null) {
			foreach(var item in result.rewardItemList) {
				var d = new RewardItemListData((RewardType)item.rewardType, item.rewardId, item.rewardNum);
				datas.Add(d);
			}
		}
		initTask.Enqueue(() => {
			// initTask.Next is passed to MakeList as its callback, so the queue moves on only when
			// MakeList calls it.
			listManager.MakeList(datas, initTask.Next);
		});
	}

	void showWinOrLose() {
		var sprite = didWin ? SpriteID.BattleResultWordWin : SpriteID.BattleResultWordLose;
		var charaFileName = didWin ? CharacterWinImage : CharacterLoseImage;

		// AdvChara is initialized with initTask before the SetChara step is queued behind it.
		AdvChara.Initialize(initTask);
		initTask.EnqueueLoadSprite(sprite, s => {
			this.winOrLoseWord.sprite = s;
			this.winOrLoseWord.SetNativeSize();
		});
		initTask.Enqueue(() => {
			this.winOrLoseChar.SetChara(charaFileName);
			// This step ends by calling initTask.Next itself, as the MakeList step does through
			// its callback.
			initTask.Next();
		});
	}

	void initButtonGroup() {
		// During the tutorial only the Next button is built, whatever the battle type.
		if(TutorialManager.Instance.InTutorial) {
			createNextButton();
			return;
		}

		// A type without a case adds no button group.
		switch(param.type) {
			case BattleManager.Type.Scenario: createCommandButtonScenario(); break;
			case BattleManager.Type.User: createCommandButtonUser(); break;
			case BattleManager.Type.Raid: createCommandButtonRaid(); break;
			case BattleManager.Type.Legend: createCommandButtonLegend(); break;
		}
	}

	void createCommandButtonScenario() {
		// A win gives one button that plays the scenario named by the ResScoutBossBattleResult and
		// then opens the normal scout map; the My Page button is hidden.
		if(didWin) {
			hasMyPageButton = false;
			var response = param.response as ResScoutBossBattleResult;
			var fileName = response.GetScenarioFileName();
			buttonGroupManager.AddButtonGroup(initTask,
				button => {
					button.SetScenario(fileName, AdvPlayer.SkipType.HasRecollection, ()=>{
						MapManager.CheckTwitterShare = true;
						var mapParam = new MapLoadParameter(ScoutKind.Normal, -1);
						SceneManager.Instance.LoadSubScene(SubScene.Map, mapParam);
					});
				});
			return;
		}

		// On a loss: back to the battle stage, produce lesson, gacha, in that order.
		buttonGroupManager.AddButtonGroup(initTask,
			button => {
				button.ChangeType(Title.BattleStage, CommandButton.Type.Battle);
				button.ButtonTapped += () => SceneManager.Instance.Back();
			},
			button => {
				button.ChangeType(Title.ProduceLesson, CommandButton.Type.Produce);
				button.ButtonTapped += () => SceneManager.Instance.LoadSubScene(SubScene.ProduceLesson);
			},
			button => {
				button.ChangeType(Title.Gacha, CommandButton.Type.Gacha);
				button.ButtonTapped += () => SceneManager.Instance.LoadSubScene(SubScene.Gacha);
			});
	}

	void createCommandButtonUser() {
		var response = param.response as ResUserBattleResult;
		// userId is read once here and captured by the friend-request tap handler.
		var userId = response.enemyUserStatus.userId;
		buttonGroupManager.AddButtonGroup(initTask,
			button => button.SetGreeting(response.enemyUserStatus.userId, friendMessageManager),
			button => {
				MessageID message = MessageID.ScoutFriendRequestResult;
				button.ChangeType(Title.FriendTop, CommandButton.Type.FriendRequest);
				button.ButtonTapped += () => {
					friendRequestManager.FriendRequestCorrespond(new List<long>{userId}, null, message);
				};
			},
			button => {
				button.ChangeType(Title.BattleStage, CommandButton.Type.ContinueBattle);
				button.LoadOnTap(SubScene.UserBattleCollectSetSelect);
			}, 
			button => {
				button.ChangeType(Title.BattleStage, CommandButton.Type.StageBattle);
				button.LoadOnTap(SubScene.BattleStage);
			});
	}

	void createCommandButtonRaid() {
		// The raid battle id comes from the session with 0 as the default; both the discoverer and
		// the helper branch pass it on to the continue button.
		var raidBattleId = Player.Instance.GetSession<long>(SessionKey.RaidBossLastBattled, 0, true);
		var response = param.response as ResRaidBattleResult;
		if (response.discovererFlg) {
			createCommandButtonRaidDiscoverer(raidBattleId);
		}else {
			createCommandButtonRaidHelper(raidBattleId);
		}
	}

	void createCommandButtonRaidDiscoverer(long raidBattleId) {
		if (didWin) {
			buttonGroupManager.AddButtonGroup(initTask,
				button => button.SetPresentBox(),
				createEventStageButton,
				button => button.SetEventScout());
		}else {
			// On a loss the discoverer gets continue, event scout and friend search; without
			// requestFlg a help-request button is inserted at index 2, giving continue, event
			// scout, help request, friend search.
			var buttonCreators = new List<Action<CommandButton>>() { 
				button => createContinueBattleButton(button, raidBattleId),
				button => button.SetEventScout(),
				button => button.SetFriendSearch()
			};
			var response = param.response as ResRaidBattleResult;
			if (!response.requestFlg) {
				buttonCreators.Insert(2, button => button.SetHelpRequest(raidBattleId));
			}
			buttonGroupManager.AddButtonGroup(initTask, buttonCreators.ToArray());
		}
	}

	void createCommandButtonRaidHelper(long raidBattleId) {
		// A helper gets no event-scout or help-request button: present box and event stage on a
		// win, continue and friend search on a loss.
		if (didWin) {
			buttonGroupManager.AddButtonGroup(initTask,
				button => button.SetPresentBox(),
				createEventStageButton);
		}else {
			buttonGroupManager.AddButtonGroup(initTask,
				button => createContinueBattleButton(button, raidBattleId),
				button => button.SetFriendSearch());
		}
	}

	void createCommandButtonLegend() {
		var fileName = Player.Instance.GetSession<string>(SessionKey.LegendBossScenarioFileName, null, false);
		// The My Page button shows only when no legend scenario file name is stored in the
		// session.
		hasMyPageButton = string.IsNullOrEmpty(fileName);
		if(didWin) {
			// The stored name is removed on a win only, so after a loss it stays in the session.
			Player.Instance.DeleteSession(SessionKey.LegendBossScenarioFileName);

			// If a scenario name was stored, its single button plays it and then opens the legend
			// map; otherwise four buttons follow: memory scenario, present box, legend boss,
			// continue.
			if(!string.IsNullOrEmpty(fileName)) {
				buttonGroupManager.AddButtonGroup(initTask,
					button => {
						button.SetScenario(fileName, AdvPlayer.SkipType.HasRecollection, ()=>{
							var mapParam = new MapLoadParameter(ScoutKind.Legend, -1);
							SceneManager.Instance.LoadSubScene(SubScene.Map, mapParam);
						});
					});
				return;
			}

			buttonGroupManager.AddButtonGroup(initTask,
				button => {
					button.ChangeType(Title.ScenarioTop, CommandButton.Type.MemoryScenario);
					var scenarioParam = new ScenarioRecollectionLoadParameter(ScenarioManager.Type.Memory);
					button.LoadOnTap(SubScene.Scenario, scenarioParam);
				},
				button => button.SetPresentBox(),
				createLegendBossButton,
				button => createContinueBattleButton(button));
		}else {
			buttonGroupManager.AddButtonGroup(initTask,
				createLegendBossButton,
				button => createContinueBattleButton(button));
		}
	}

	void createLegendBossButton(CommandButton button) {
		var mapParam = new MapLoadParameter(ScoutKind.Legend, -1);
		button.ChangeType(Title.LegendBoss, CommandButton.Type.LegendBoss);
		button.LoadOnTap(SubScene.Map, mapParam);
	}

	/// <summary>
	/// A raidBattleId of 0, the default, takes the legend branch, which finds the legend id through
	/// the boss party in the ResLegendBattleResult.
	/// </summary>
	void createContinueBattleButton(CommandButton button, long raidBattleId = 0) {
		var loadParam = new PreBossBattleLoadParameter();
		button.ChangeType(Title.BattleStage, CommandButton.Type.ContinueBattle);
		// Tapping plays the animation; the scene goes back only after it, and the OnAbortLoad
		// handler shows the button again if that load is aborted.
		button.ButtonTapped += button.PlayAnimation;
		button.AfterAnimation += () => {
			SceneManager.Instance.OnAbortLoad += button.Show;
			SceneManager.Instance.Back();
		};
		if(raidBattleId != 0) {
			loadParam.SetRaidBossParam(raidBattleId);
		} else {
			var response = param.response as ResLegendBattleResult;
			var legend = LegendBossPartyMaster.GetByPK(response.bossStatus.legendBossPartyId);
			loadParam.SetLegendBossParam(legend.LegendId);
		}

		// This runs when the button is built, not on tap; the Back() call in AfterAnimation comes
		// later.
		SceneManager.Instance.ChangeBackParameter(loadParam);
	}

	void createEventStageButton(CommandButton button) {
		button.ChangeType(Title.RaidTop, CommandButton.Type.EventStage);
		// This local param hides the param field inside this method.
		var param = new RaidLoadParameter(TabLocation.First);
		button.LoadOnTap(SubScene.Raid, param);
	}

	void createNextButton() {
		buttonGroupManager.AddButtonGroup(initTask,
			button => {
				// Tapping animates; after it, NextButtonClicked is raised, and an aborted load
				// shows the button again and points the tutorial pointer at it.
				button.ChangeType(Title.NoFile31, CommandButton.Type.Next);
				button.ButtonTapped += button.PlayAnimation;
				button.AfterAnimation += () => {
					SceneManager.Instance.OnAbortLoad += () => {
						button.Show();
						TutorialPointerManager.Instance.ShowForClickButton(button.gameObject);
					};
					battleResultTutorial.NextButtonClicked.Invoke();
				};
				// The tutorial is given the button's GameObject when the button is built, before
				// any tap.
				battleResultTutorial.NextButton = button.gameObject;
			});
	}

	/// <summary>
	/// Win is 1, so Lose is 2.
	/// </summary>
	public enum WinOrLose { Win = 1, Lose };
}
