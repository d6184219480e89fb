/*
 * Runs the battle sub-scene, entered either fresh from the battle list or back from a fight's
 * result animation. On a fresh entry it requests the preparation data for the chosen rival, stores
 * it in the player session and initializes both unit panels. On a return it reloads that stored
 * session, initializes the same way, then applies the fight result to advance the round, dim used
 * cards and show win marks. The start button gathers the player's chosen cards into an order list,
 * posts it with the battle id, and moves to the battle animation sub-scene with the response.
 */
using System.Collections.Generic;
using Donuts;
using Donuts.Common;
using Donuts.Network;
using UnityEngine;
using UnityEngine.UI;
using NW = global::NetworkModel;
using ReqType = Donuts.Network.IParamElement;

public class PerforMatchBattleManager : PerforMatchSubSceneBase
{
	[SerializeField]
	private Image stageCounter;
	[SerializeField]
	private Button startBtn;
	[SerializeField]
	private PerforMatchBattleUnitPanel playerUnitPanel;
	[SerializeField]
	private PerforMatchBattleUnitPanel rivalUnitPanel;
	[SerializeField]
	private PerforMatchBattleSpyConey spyConey;
	[SerializeField]
	private PerforMatchButtonAnimationManager buttonAnime;
	[SerializeField]
	private PerforMatchBattleAnimation startAnimation;
	[SerializeField]
	private AdditiveBlinkerBase vsLogoBlinkBase;

	/// <summary>
	/// Set to 1 by initialize. On a return from a fight it becomes the server's nowRound plus one.
	/// </summary>
	public long CurRound { get; private set; }

	private void Start()
	{
		var fromBattleListParam = SingletonMonoBehaviour<SceneManager>.Instance.LoadParameter as PerforMatchPreBattleLoadParameters;
		// Only an entry from the battle list carries this parameter type. Any other entry is
		// treated as a return from a fight.
		if (fromBattleListParam != null)
		{// 開始時
			// 準備情報取得
			var request = makeSceneRequest<NetworkModel.ResTeamBattlePreparation>(new ReqType[]
			{
				new StringParam<long>("rivalId", fromBattleListParam.RivalId),
			});
			// The return path reads this session copy, so it has to be saved here, before any
			// fight takes place.
			request.OnSuccess += delegate (NW.ResTeamBattlePreparation res)
			{
				// ここでのseでの対戦情報を保存。マッチング終了後も継続的に使用する
				SingletonBase<Player>.Instance.SetSession(SessionKey.PerforMatchRival, res);
				startAnimation.Initialize();

				// 表示データ初期化
				initialize(commonData, res);

				// 前シーンまで読み込まれていたタスクが終了したら表示開始する
				startTask(() =>
				{
					startAnimation.Play();
				});
			};
			StartCoroutine(request.Connect());
			return;
		}

		// Read from the session saved on the first entry. initialize must run before
		// updateSceneData, because it resets CurRound to 1 and updateSceneData then overwrites it.
		var rivalSesson = SingletonBase<Player>.Instance.GetSession<NW.ResTeamBattlePreparation>(SessionKey.PerforMatchRival);

		// 表示データ初期化
		initialize(commonData, rivalSesson);

		// 戦闘終了シーンからの戻り
		var fightRes = SingletonMonoBehaviour<SceneManager>.Instance.LoadParameter as PerforMatchAfterBattleLoadParameters;

		// 表示データ更新
		updateSceneData(fightRes.ResTeamBattleFight);

		// 前シーンまで読み込まれていたタスクが終了したら表示開始する
		startTask(() =>
		{
			// Runs only after the queued loads finish, by which time updateSceneData has set the
			// CurRound that showWinMark switches on.
			showWinMark(fightRes.ResTeamBattleFight);
		});
	}

	// 独自の初期化処理
	private void initialize(NW.ResTeamBattleMain resMain, NW.ResTeamBattlePreparation resPre)
	{
		CurRound = 1;

		// ボタンイベント登録
		startBtn.onClick.AddListener(() =>
		{
			// カードの選択順を格納したスタック
			// PerforMatchBattleCardの実体が入っています
			var selectedCards = new Stack<PerforMatchBattleCard>();
			// Pushing every card and popping three reverses CardStack's enumeration order:
			// enumerating A, B, C gives battleCards[1] = C, [2] = B and [3] = A. With fewer than
			// three cards, Pop throws InvalidOperationException.
			foreach (var card in playerUnitPanel.CardStack)
			{
				selectedCards.Push(card);
			}
			var battleCards = new long[4];
			// Slot 0 is always 0; the chosen user card ids go in slots 1 to 3.
			battleCards[0] = 0;
			// ここでカードの選択順がposition:[1]〜[3]に入っていく
			for (int i = 1; i <= 3; i++)
			{
				var selected = selectedCards.Pop();
				battleCards[i] = selected.UserCardId;
			}

			// 戦闘情報の終了シーンへ
			var request_ = SingletonBase<ApiClient>.Instance.MakeRequest<NW.ResTeamBattleFight>(new ReqType[]{
			new StringParam<long>("battleId", resPre.battleId),
			new ListParam<long>("selectOrderList", battleCards)
			});
			request_.OnSuccess += (NW.ResTeamBattleFight res) =>
			{
				// The same order list that was sent to the server is passed on together with the
				// fight response.
				var param = new PerforMatchAfterBattleLoadParameters(res, battleCards);
				SingletonMonoBehaviour<SceneManager>.Instance.LoadSubScene(SubScene.PerforMatchBattleAnimation, param, false);
			};
			StartCoroutine(request_.Connect());
		});

		startBtn.AddTapSE();
		// The button starts out non-interactive; within this class only ActiveNextButton enables
		// it again.
		DisableNextButton();

		buttonAnime.Initialize();

		// ラウンド数の画像の初期設定
		initTask.EnqueueLoadFromResources<Sprite>("PerforMatch/battle/teamBattle_5_num_stage_01", (s) =>
		{
			stageCounter.sprite = s;
		});

		// Both panels share initTask and the preparation response. The player's team comes from
		// the main response, the rival's from the preparation data.
		playerUnitPanel.Initialize(initTask, resPre, resMain.teamBattleUserStatus.team, PerforMatchBattleUnitPanel.User.Player);
		rivalUnitPanel.Initialize(initTask, resPre, resPre.teamBattleRivalStatus.team, PerforMatchBattleUnitPanel.User.Rival);

		spyConey.Initialize(resMain, resPre.battleId);
	}

	// シーンで必要なデータの再取得
	private void updateSceneData(NW.ResTeamBattleFight res)
	{
		// Example: nowRound 1 gives CurRound 2 and loads sprite teamBattle_5_num_stage_02, with D2
		// padding the round to two digits.
		CurRound = res.nowRound + 1;

		// ラウンド数の画像の初期設定
		initTask.EnqueueLoadFromResources<Sprite>("PerforMatch/battle/teamBattle_5_num_stage_" + CurRound.ToString("D2"), (s) =>
		{
			stageCounter.sprite = s;
		});

		playerUnitPanel.UpdatePanelData(res);
		rivalUnitPanel.UpdatePanelData(res);

		vsLogoBlinkBase.SetBlink(0.5f, 1.0f);
	}

	// 勝敗を表す画像を貼り付けます
	private void showWinMark(NW.ResTeamBattleFight res)
	{
		// In round 2 only the winning panel of the last fight gets a mark and its animation. In
		// round 3 both marks are shown, and only the panel that won the latest fight plays the
		// animation. Other rounds show nothing.
		switch (CurRound)
		{
		case 2:
			if (res.isVictory)
			{
				playerUnitPanel.WinMark.gameObject.SetActive(true);
				playerUnitPanel.PlayWinMarkAnimation();
			}
			else
			{
				rivalUnitPanel.WinMark.gameObject.SetActive(true);
				rivalUnitPanel.PlayWinMarkAnimation();
			}
			break;
		case 3:
			playerUnitPanel.WinMark.gameObject.SetActive(true);
			rivalUnitPanel.WinMark.gameObject.SetActive(true);
			if (res.isVictory)
			{
				playerUnitPanel.PlayWinMarkAnimation();
			}
			else
			{
				rivalUnitPanel.PlayWinMarkAnimation();
			}
			break;
		default:
			break;
		}
	}
	/// <summary>
	/// Makes the start button tappable and plays both button animations; DisableNextButton undoes
	/// both.
	/// </summary>
	public void ActiveNextButton()
	{
		startBtn.interactable = true;
		buttonAnime.PlayBothAnimation();
	}

	public void DisableNextButton()
	{
		startBtn.interactable = false;
		buttonAnime.HideBothAnimation();
	}
}
