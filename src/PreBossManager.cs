/*
 * Prepares the screen shown before a boss battle, choosing one of three setups by the battle type
 * in the scene load parameter. Each setup sends a preparation request, copies the returned user
 * status into Player, sets the background and music through setCommon, adds command buttons and
 * then calls startTask. Scout and legend bosses show a stand-up boss illustration. Raid bosses
 * hide that illustration and hand the response to bossInfo and raidInfo instead. OnStartBattle
 * applies a battle result and moves to the battle scene, carrying the background file name along.
 */
using UnityEngine;
using UnityEngine.UI;
using NetworkModel;
using Donuts;
using Donuts.Network;
using Donuts.UI;
using System;

/// <summary>
/// ボス戦前シーンです。
/// </summary>
public partial class PreBossManager : SubSceneBase
{
	#region definition of error code

	/// <summary>
	/// Server error codes handled specially. The two shortage codes open the charisma item popup in
	/// OnLoadError. The raid time-out and end codes finish loading before backing out in
	/// setRaidBoss.
	/// </summary>
	const int LegendCPShortageErrorCode = 2604;
	const int RaidCPShortageErrorCode = 3307;
	const int RaidBattleTimeOutErrorCode = 3304;
	const int RaidBattleEndErrorCode = 3310;

	#endregion

	[SerializeField]
	private RawImage bossImage;

	[SerializeField]
	private Image scoutBossName;

	[SerializeField]
	private Text scoutBossNameText;

	[SerializeField]
	private StatusGauges statusGauges;

	[SerializeField]
	private ButtonGroupManager buttonGroupManager;

	[SerializeField]
	private UnitChangeFrame unitChangeFrame;

	[SerializeField]
	private PreBossInfo bossInfo;

	[SerializeField]
	private PreBossRaidInfo raidInfo;

	[SerializeField]
	private PreBossTutorial tutorialManager;

	/// <summary>
	/// Filled by setCommon from the preparation response and returned by the overridden bgm and
	/// background properties.
	/// </summary>
	private string bgmName;
	private string bgFileName;

	protected override string bgmByName { get { return bgmName; } }
	protected override string backgroundByFileName { get { return bgFileName; } }
	protected override bool titleHasCircle { get { return false; } }
	protected override bool hasTriangles { get { return false; } }

	public PreBossBattleLoadParameter Param { get; private set; }

	private void Start()
	{
		Param = SceneManager.Instance.LoadParameter as PreBossBattleLoadParameter;

		// Only the three listed types start a request; any other type leaves the scene without a
		// setup.
		if (Param.Type == BattleManager.Type.Scenario)
		{
			setScoutBoss();
		}
		else if (Param.Type == BattleManager.Type.Legend)
		{
			setLegendBoss();
		}
		else if (Param.Type == BattleManager.Type.Raid)
		{
			setRaidBoss();
		}
	}

	private void setScoutBoss()
	{
		var request = Param.MakeRequest<ResScoutBossBattlePreparation>(onLoadError);
		request.OnSuccess += (res) => {
			Copier.CopyProperty(res.userStatus, Player.Instance.UserStatus);
			// The boss image comes from the party leader's BossId, looked up by the party id.
			var p = ScoutBossMaster.GetLeader(res.scoutBoss.scoutBossPartyId);
			setCommon(res.scoutBoss.bgImageName, res.scoutBoss.bgmSoundName, p.BossId);
			buttonGroupManager.AddButtonGroup(initTask,
				(button) => {
					button.SetUnitEdit();
					tutorialManager.UnitEditButton = button;
				},
				(button) => {
					button.ChangeType(Title.RaidDetail, CommandButton.Type.Battle);
					button.ButtonTapped += OnTapBattle<ResScoutBossBattleResult>;
					tutorialManager.BattleStartButton = button;
				}
			);
			initTask.EnqueueLoadSprite(SpriteID.PreBossBattleBossName,
				(s) => { scoutBossName.sprite = s; }
			);
			scoutBossNameText.text = res.scoutBoss.partyName;
			scoutBossName.gameObject.SetActive(true);
			// tutorialManager.SceneLoaded is passed as the startTask callback; the button
			// references it uses are set in the AddButtonGroup builders above.
			startTask(() => {
				tutorialManager.SceneLoaded();
			});
		};
		StartCoroutine(request.Connect());
	}

	private void setLegendBoss()
	{
		var request = Param.MakeRequest<ResLegendBattlePreparation>(onLoadError);
		request.OnSuccess += (res) => {
			Copier.CopyProperty(res.userStatus, Player.Instance.UserStatus);
			setCommon(res.legendBoss.bgImageName, res.legendBoss.bgmSoundName, res.legendBoss.bossId);
			buttonGroupManager.AddButtonGroup(initTask,
				(button) => {
					button.SetUnitEdit();
				}
                , (button) =>
                {
                    button.ChangeType(Title.BattleResult, CommandButton.Type.Battle);
                    button.ButtonTapped += () =>
                    {
                        // A battle is refused when the main unit's total cost exceeds current
                        // charisma; the recovery item list opens instead.
                        if (Player.Instance.GetMainUnit().GetTotalCost() > Player.Instance.GetCurrentCharisma())
                        {
                            GaugeManager.Type type = GaugeManager.Type.Charisma;
                            SimplePopup.CreateRecoveryItemListWindow(type);
                            return;
                        }
                        OnTapBattle<ResLegendBattleResult>();
                    };
                }
			);
			bossInfo.SetData(initTask, res.legendBoss);

			// 敗北時はシナリオファイル名をセッションに保存しておく
			if (res.legendBoss.win == 0)
			{
				// On a loss, the after-battle scenario file name for this legend is stored in the
				// session under LegendBossScenarioFileName.
				var legendScenario = LegendScenarioMaster.GetByLegendId(res.legendBoss.legendId, ScoutScenarioType.AfterBattle);
				string scenarioFileName = legendScenario.GetFileName();
				Player.Instance.SetSession(SessionKey.LegendBossScenarioFileName, scenarioFileName);
			}

			startTask();
		};
		StartCoroutine(request.Connect());
	}

	private void setRaidBoss()
	{
		var request = Param.MakeRequest<ResRaidBattlePreparation>();
		request.OnSuccess += (res) => {

			Copier.CopyProperty(res.userStatus, Player.Instance.UserStatus);
			var raidBoss = res.raidBossBattle.raidBoss;
			// No boss id is passed, so the default -1 hides bossImage; the raid characters are
			// drawn by raidInfo instead.
			setCommon(raidBoss.bgImageName, raidBoss.bgmSoundName);
			bossInfo.SetData(initTask, res.raidBossBattle);
			raidInfo.SetData(this, initTask, res.raidBossBattle);

			// 敗北時はレイドALLを開くためのセッション情報を用意しておく
			Player.Instance.SetSession(SessionKey.RaidBossLastBattled, res.raidBossBattle.raidBattleId);
			Player.Instance.SetSession(SessionKey.RaidBossPartyName, raidBoss.partyName);

			startTask();

		};
		// The default handler is removed so that this handler alone decides what happens on an
		// error.
		request.OnError -= request.DefaultError;
		request.OnError += (e) => {
			bool isOver = e.errorCode == RaidBattleTimeOutErrorCode;
			bool isEnd = e.errorCode == RaidBattleEndErrorCode;
			if (isOver || isEnd)
			{
				// Time-out and end errors complete the scene load before the message is shown,
				// while other errors go through onLoadError. In both cases, closing the message
				// goes back.
				SceneManager.Instance.LoadComplete(gameObject);
			}
			else
			{
				onLoadError();
			}

			SimplePopup.OkMessageWindow(e.errorMessage, () => {
				SceneManager.Instance.Back();
			});
		};
		StartCoroutine(request.Connect());
	}

	/// <summary>
	/// A bossId of -1 means no illustration; any other id queues the stand-up texture on initTask.
	/// unitChangeFrame is initialised in every case.
	/// </summary>
	private void setCommon(string bgImageName, string bgmSoundName, long bossId = -1)
	{
		bgFileName = bgImageName;
		bgmName = bgmSoundName;

		if (bossId == -1)
		{
			bossImage.gameObject.SetActive(false);
		}
		else
		{
			string standUpIllustFileName = CardMaster.GetStandUpIllustFileName(bossId);
			initTask.EnqueueLoadTexture(standUpIllustFileName,
				(texture) => { bossImage.texture = texture; }
			);
		}

		unitChangeFrame.Initialize(initTask);
	}

	/// <summary>
	/// Shortage errors show the message with its last part in red, plus the charisma item list; any
	/// other error shows a plain OK message.
	/// </summary>
	private static void OnLoadError<T>(Donuts.Network.Error e) where T : BaseResponse, IResBattleResult
	{
		if (e.errorCode == LegendCPShortageErrorCode || e.errorCode == RaidCPShortageErrorCode)
		{
			BasePopUp<SimplePopup>.CreateInstance(popup =>
			{
				popup.AddTopInformation(e.errorMessage.ToRed(RedType.OnlyLast), HelpID.None);
                popup.AddItemList(ItemEffectType.Charisma);
            }, PopUpAlphaType.Light);
        }
        else
		{
			SimplePopup.OkMessageWindow(e.errorMessage, null);
		}
	}

	/// <summary>
	/// Applies the result's user status and uses one item only when Param.UseItem was set. It then
	/// loads the battle scene with the result, the battle type and the same background.
	/// </summary>
	private void OnStartBattle<T>(T resultRes) where T : BaseResponse, IResBattleResult {
		TutorialPointerManager.Instance.Hide();
		resultRes.Battle.Result.userStatus.Apply();
		if (Param.UseItem) Player.Instance.ConsumeItem(PreBossRaidInfo.ItemID, 1);
		var param = new BattleLoadParameter(resultRes, Param.Type, bgFileName);
		SceneManager.Instance.LoadScene(Scene.Battle, param);
	}
}
