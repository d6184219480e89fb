/*
 * Runs the unit selection sub-scene and starts matchmaking. Start reads the load parameter and the
 * chart held in session, and initialize wires the waiting manager, buttons and timer, then builds
 * the carousel inside the init task. Picking a carousel node updates the arrows, stats and leader
 * portraits, and the decide button or the timer running out calls matchConnection. The waiting
 * manager's success goes to checkRival. checkRival either retries the match, loads the preparation
 * scene directly, or plays the rare boss effect first and then loads it.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using UnityEngine.UI;

/// <summary>
/// 演奏するユニットを選択するシーンのマネージャ。
/// 相手がマッチしたらローディングが入り、プレパレーションに移動する。
/// </summary>
public class PvpUnitSelectManager : SubSceneBase
{
	/// <summary> 残り時間の間隔の横幅 </summary>
	private const int TimeNumWidth = 60;

	/// <summary> 立ち絵を非表示にする時間 </summary>
	private const float HideDuration = .2f;

	/// <summary> メッセージバー </summary>
	[SerializeField]
	private MessageBar messageBar;
	/// <summary>譜面の情報</summary>
	[SerializeField] 
	private PvpUnitSelectChart chart;
	/// <summary>決定ボタン</summary>
	[SerializeField]
	private Button decideButton;
	/// <summary>待っている時間</summary>
	[SerializeField] 
	private PvpTimer timer;
	/// <summary>センターにあるカードが表示される</summary>
	[SerializeField] 
	private RawImage[] leaderPortraits;
	/// <summary>左に表示される矢印</summary>
	[SerializeField]
	private Button leftArrow;
	/// <summary>右に表示される矢印</summary>
	[SerializeField]
	private Button rightArrow;
	/// <summary>１枚目とかの表示</summary>
	[SerializeField]
	private Image unitNumber;
	/// <summary>１枚目とかの画像</summary>
	[SerializeField]
	private Sprite[] unitSprites;
	/// <summary> 得点効率 のために使うやつ </summary>
	[SerializeField]
	private ImageString tension;
	/// <summary> 攻撃補正（ATK補正）のために使うやつ </summary>
	[SerializeField]
	private ImageString atk;
	/// <summary> カルーセル </summary>
	[SerializeField]
	private Carousel carousel;
	/// <summary> カルーセルの一つのやつ </summary>
	[SerializeField] 
	private UnitNode nodeBase;
	/// <summary> ローディング画面 </summary>
	[SerializeField]
	private PvpWaitingManager waitingManager;
	/// <summary> VONXの演出 </summary>
	[SerializeField]
	private PvpRareBossEffect rareBossEffect;

	/// <summary> 曲や難易度のデータ </summary>
	private NetworkModel.Chart chartData;
	/// <summary> PvPで使用可能ユニットのリスト </summary>
	private NetworkModel.LiveStageUnit[] unitList;
	/// <summary> 選択中のユニットのID </summary>
	private long selectedUnitId;
	/// <summary> ユニットの表示位置を移動させるアニメーション </summary>
	private FrameTween[] portraitTweens;
	/// <summary> リーダーのカードのリスト </summary>
	private List<NetworkModel.LiveStageUnit> units = new List<NetworkModel.LiveStageUnit>();

	protected override bool hasBackBtn { get { return false; } }
	protected override bool hasMyPageBtn { get { return false; } }
	protected override bool isOldDesign { get { return false; } }
	protected override BgmID bgm { get { return BgmID.None; } }

	private void Start()
	{
		var param = SceneManager.Instance.LoadParameter as PvpUnitSelectLoadParameter;
		// When the load parameter is missing or of another type, nothing is initialized and the
		// scene stays idle.
		if (param != null)
		{
			// This is the chart PvpTopSongSelectManager stored in session under LiveStageChart.
			chartData = Player.Instance.GetSession<NetworkModel.Chart>(SessionKey.LiveStageChart);
			chartData.PlayBGM();
			unitList = param.UnitList;
			initialize((int)param.TimeLimit);
		}
	}

	private void initialize(int timeLimit)
	{
		waitingManager.Initialize();
		waitingManager.OnSuccess += checkRival;
		chart.Initialize(chartData);
		messageBar.UpdateText("使用したいユニットを選んでください。");
		timer.Initialize();
		decideButton.onClick.AddListener(() =>
		{
			SoundManager.Instance.PlaySE(SE.ButtonTap, false);
			matchConnection();
		});
		// Passing true includes inactive children, so portrait tweens hidden at this point are
		// still collected.
		portraitTweens = GetComponentsInChildren<FrameTween>(true);
		new[] { tension, atk }.ForEach(imageString => imageString.Initialize(ImageString.Type.LiveStageUnit));

		initTask.Enqueue(() =>
		{
			leftArrow.onClick.AddListener(() => carousel.MovePickup(Carousel.MoveDir.Left));
			rightArrow.onClick.AddListener(() => carousel.MovePickup(Carousel.MoveDir.Right));
			// カードが０枚のユニットは表示しない
			var filteredList = unitList.Where(c => c.unitCardNum != 0);
			// Select is lazy: the lambda, including units.Add, runs once per node when ToArray
			// below enumerates it. As a result, units holds the filtered units in carousel order.
			var nodes = filteredList.Select(u =>
			{
				// The index is the position in the full unitList, not in the filtered list. For
				// example, if unit 0 has no cards, the second unit keeps index 1 and later shows
				// unitSprites[1].
				var index = unitList.FirstIndexOf(ul => ul == u);
				var unit = u;
				var node = Instantiate(nodeBase);
				units.Add(unit);
				node.Initialize(u, (ChartType)chartData.type, () =>
				{
					onPickupChange(unit, index);
				});
				return node;
			});
			carousel.Initialize(nodes.ToArray(), 0, false, Carousel.MoveDir.None);
			initTask.Next();
		});
		startTask(() =>
		{
			// When the time limit runs out, the timer calls matchConnection, so matching starts
			// with whichever unit is selected then.
			timer.StartTimer(timeLimit, matchConnection);
			chartData.PlayBGM();
		});
	}

	/// <summary>
	/// ユニットのデータを元に表示データを更新
	/// </summary>
	/// <param name="unit">リーダー</param>
	/// <param name="index">リーダーのカルーセルの位置</param>
	private void onPickupChange(NetworkModel.LiveStageUnit unit, int index)
	{
		// Arrows are hidden at the ends of units, compared by userUnitId. Picking the first unit
		// hides the left arrow, and picking the last hides the right.
		leftArrow.gameObject.SetActive(units[0].userUnitId != unit.userUnitId);
		rightArrow.gameObject.SetActive(units[units.Count - 1].userUnitId != unit.userUnitId);
		tension.SetText(unit.unitTotalTension);
		atk.SetText(unit.unitAtkWeightedSum);
		unitNumber.sprite = unitSprites[index];
		selectedUnitId = unit.userUnitId;
		showPortraits(unit);
	}

	private void showPortraits(NetworkModel.LiveStageUnit unit)
	{
		var task = new TaskQueue();
		var textures = new Texture[leaderPortraits.Length];
		// 画像を表示する部分を一旦非表示（アニメーション用）
		leaderPortraits.ForEach(t => t.CrossFadeAlpha(0f, HideDuration, false));

		var i = 0;
		var arrayIndex = 0;
		// unitMemberListからunitMemberを取り出す
		for (; i < unit.unitMemberList.Length; i++)
		{
			// unitMemberNumberの3で割った余りが1で、カードが設定されているメンバーしか表示しない
			if (unit.unitMemberList[i].memberNumber % 3 == 1 && unit.unitMemberList[i].cardId != 0)
			{
				// Matching members fill portrait slots in order without gaps, and the index is
				// copied so each load callback keeps its own slot. For example, members numbered
				// 1, 2 and 4 with cards fill slots 0 and 1.
				var index = arrayIndex++;
				task.EnqueueLoadTexture(CardMaster.GetStandUpIllustFileName(unit.unitMemberList[i].faceId), t =>
				{
					textures[index] = t;
				});
			}
		}

		// After the 0.2 s fade-out, every portrait is deactivated and the display step is queued
		// behind the loads, so textures are assigned only after they arrive.
		StartCoroutine(GameUtility.WaitSeconds(() =>
		{
			hideAllPortrait();
			task.Enqueue(() =>
			{
				// 立ち絵を表示して演出
				for (var j = 0; j < textures.Length; j++)
				{
					// Slots with no texture stay inactive, and only tweens on active objects
					// replay, so unused portraits neither show nor animate.
					if (textures[j] != null)
					{
						leaderPortraits[j].texture = textures[j];
						leaderPortraits[j].gameObject.SetActive(true);
					}
				}
				portraitTweens.ForEach(t =>
				{
					if (t.gameObject.activeSelf)
					{
						t.ReplayTween();
					}
				});
			});
			task.Start();
		}, HideDuration));
	}

	private void hideAllPortrait()
	{
		// 立ち絵を非表示
		foreach (var rawImage in leaderPortraits)
		{
			rawImage.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// マッチングを開始する
	/// </summary>
	private void matchConnection()
	{
		timer.StopTimer();
		timer.gameObject.SetActive(false);
		// The lambda builds the request from the chart's music id and difficulty and the currently
		// selected unit, with commentId fixed at 0.
		waitingManager.Connect<NetworkModel.ResPvpLivePreparation>(() =>
		{
			var defaultParam = new Donuts.Network.DefaultParam();
			defaultParam.AddParam(new Donuts.Network.StringParam<long>("musicId", chartData.musicId));
			defaultParam.AddParam(new Donuts.Network.StringParam<long>("difficulty", chartData.difficulty));
			defaultParam.AddParam(new Donuts.Network.StringParam<long>("unitId", selectedUnitId));
			defaultParam.AddParam(new Donuts.Network.StringParam<long>("commentId", 0));
			return defaultParam;
		});
	}

	/// <summary>
	/// VONXの対戦相手が見つかったら、rareBossEffectが再生される。
	/// </summary>
	/// <param name="resBase">レスポンス</param>
	private void checkRival(NetworkModel.IResPvpBase resBase)
	{
		var res = resBase as NetworkModel.ResPvpLivePreparation;
		var rival = res.rivalPvpEventStatus;
		// A response without a rival starts matchmaking again instead of leaving the scene. A
		// rival type not listed in the switch leads to no transition.
		if (rival != null)
		{
			var type = (RivalType) rival.rivalType;
			switch (type)
			{
				case RivalType.User:
				case RivalType.Cpu:
					// VONXじゃなかったら普通に表示
					loadPrepareScene(res);
					break;
				case RivalType.RareBoss:
					// VONXの特別なローディング
					showRareBossEffect(res);
					break;
			}
		}
		else
		{
			matchConnection();
		}
	}

	/// <summary>
	/// VONX専用のローディング
	/// </summary>
	/// <param name="res">レスポンス</param>
	private void showRareBossEffect(NetworkModel.ResPvpLivePreparation res)
	{
		waitingManager.HideWaitingInfo();
		// The preparation scene loads only from the effect's finish callback, after its frame
		// slide ends.
		rareBossEffect.Play(() => loadPrepareScene(res));
	}

	/// <summary>
	/// 接続が完了したらロード画面に遷移
	/// </summary>
	/// <param name="res">レスポンス</param>
	private void loadPrepareScene(NetworkModel.ResPvpLivePreparation res)
	{
		// First throws unless the player's unit list contains a unit with the selected id.
		var selectedUnit = Player.Instance.UserUnitList.First(u => u.userUnitId == selectedUnitId);
		Player.Instance.SetSession<NetworkModel.UserUnit>(SessionKey.LiveStageUnit, selectedUnit);
		Player.Instance.SetSession<NetworkModel.RivalPvpEventStatus>(SessionKey.PvpRival, res.rivalPvpEventStatus);
		Copier.CopyProperty(res.userPvpEventStarStatus, Player.Instance.GetSession<NetworkModel.UserPvPEventStatus>(SessionKey.PvpUserEventStatus));
		var param = new PvpPrepareLoadParameter(res);
		SceneManager.Instance.LoadSubScene(SubScene.PvpPreLive, param, false, false);
	}
}
