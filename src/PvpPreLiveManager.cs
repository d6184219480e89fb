/*
 * Drives the screen shown before a PvP live. Start takes the preparation response and stores its
 * session id. initialize then loads backgrounds and sets up the versus logo, ready button, both
 * player panels, the countdown and the waiting screen. Once startup finishes, the panels animate
 * and the ready button appears. A tap or the countdown running out both call connectLiveStart,
 * which sends the star and item choices through the waiting manager; on success the versus logo
 * plays and the LiveStage scene loads with the response.
 */
using System.Linq;
using Donuts;
using Donuts.Common;
using Donuts.Network;
using NetworkModel;
using UnityEngine;
using UnityEngine.UI;

public class PvpPreLiveManager : SubSceneBase
{
	
	[SerializeField] private RawImage bg;
	[SerializeField] private RawImage bgCover;
	[SerializeField] private PvpPreLiveReadyPanel readyPanel;
	[SerializeField] private PvpPrePanel mePanel;
	[SerializeField] private PvpPrePanel enemyPanel;
	[SerializeField] private PvpWaitingManager waitingManager;
	[SerializeField] private PvpTimer sceneTimer;
	[SerializeField] private PvpPreLiveVsPanel vsLogo;
	/// <summary>
	/// イベントライブ開始時のレスポンス
	/// </summary>
	private ResPvpLivePreparation data;

	protected override bool isOldDesign => false;

	protected override BgmID bgm => BgmID.None;

	private void Start()
	{
		// イベントステータスを引き継ぐ
		var param = SceneManager.Instance.LoadParameter as PvpPrepareLoadParameter;
		// initialize reads data, so this scene expects to be loaded with a
		// PvpPrepareLoadParameter.
		if (param != null)
		{
			// イベントライブ開始時のレスポンスを受け取る
			data = param.ResPvpLivePreparation;
			// セッションを保存
			Player.Instance.SetSession(SessionKey.PvpSessionId, param.ResPvpLivePreparation.SessionId);
		}

		initialize();
	}

	private void initialize()
	{
		var myStatus = Player.Instance.GetSession<UserPvPEventStatus>(SessionKey.PvpUserEventStatus);
		
		initTask.EnqueueLoadTexture("pvp_live_3_base_" + Player.Instance.GetSession<Chart>(SessionKey.LiveStageChart).difficulty + ".jpg", tex => bg.texture = tex);
		initTask.EnqueueLoadTexture("pvp_live_3_bg.png", tex => bgCover.texture = tex);

		// ライブ開始演出でのキャラ立ち絵
		var unit = Player.Instance.GetSession<UserUnit>(SessionKey.LiveStageUnit);
		var leaderId = unit.GetLeader().UserCard.cardId;

		vsLogo.Initialize(leaderId);
		
		// 開始ボタン押下時の処理
		readyPanel.Initialize(() =>
		{
			SoundManager.Instance.PlaySE(SE.ButtonTap);
			connectLiveStart();
		});
		
		// My star count comes from the preparation response, not from the stored session status.
		mePanel.Initialize(initTask, myStatus, data.userPvpEventStarStatus.eventStar);

		enemyPanel.Initialize(initTask, data.rivalPvpEventStatus);

		// タイマー開始
		sceneTimer.Initialize();
		sceneTimer.StartTimer((int)data.timeLimit, connectLiveStart);

		// ライブ開始処理後の準備
		waitingManager.Initialize();
		// The success response is read as a ResLiveStageStart for the live scene.
		waitingManager.OnSuccess += r =>
		{
			waitingManager.gameObject.SetActive(false);
			
			vsLogo.Play(() =>
			{
				SoundManager.Instance.Pause();
				var loadParameter = new LiveStageLoadParameter(r as ResLiveStageStart, LiveType.Pvp);
				SceneManager.Instance.LoadScene(Scene.LiveStage, loadParameter);
			});
		};

		startTask(() =>
		{
			// The rare boss alone changes the BGM.
			if (data.rivalPvpEventStatus.rivalType == (long)RivalType.RareBoss)
			{
				SoundManager.Instance.PlayBGM(BgmID.PvPRareBoss);
			}

			mePanel.ShowAnimation();
			enemyPanel.ShowAnimation(() =>
			{
				readyPanel.gameObject.SetActive(true);
				readyPanel.PlayFade();
			});
		});
	}

	// イベントライブ開始処理
	private void connectLiveStart()
	{
		// タイマー停止
		sceneTimer.StopTimer();
		// Stopping the timer after a tap keeps it from calling connectLiveStart a second time when
		// it runs out.
		sceneTimer.gameObject.SetActive(false);
		// 開始ボタンのみ非表示に
		readyPanel.gameObject.SetActive(false);

		var voltageCharger = mePanel.HololliumPanel;

		var useStarNum = voltageCharger.UseStarNum;
		// Keys and Values come from one dictionary, so itemIdList and useNumRecoveryItemList pair
		// up by index; the item lists are only sent when at least one item was chosen.
		var useItemKeys = voltageCharger.UseItemDic.Keys.ToList();
		var useItemCounts = voltageCharger.UseItemDic.Values.ToList();

		// ライブ開始処理終了まで待つ画面へ
		waitingManager.Connect<ResPvpLiveStart>(() =>
		{
			var param = new DefaultParam();
			param.AddParam(new StringParam<long>("SessionId", data.SessionId));
			param.AddParam(new StringParam<long>("useNumEventStar", useStarNum));
			if (useItemKeys.Count != 0)
			{
				param.AddParam(new ListParam<long>("itemIdList", useItemKeys));
				param.AddParam(new ListParam<int>("useNumRecoveryItemList", useItemCounts));
			}

			return param;
		});
	}
}
