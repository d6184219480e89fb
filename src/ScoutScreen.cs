/*
 * Handles the scout check tap. onClicked plays a check animation at the press position, pauses the
 * walkers and sends the check request, while the animation loops a middle range of frames until
 * the response or an error clears isLoop. A successful response updates the player's status, hands
 * the result to the animation order manager and the tutorial, and refreshes the back parameter;
 * errors open popups that restart the walkers. Separately, taps on the screen are counted while an
 * action icon is shown, and outside the tutorial the icon is dismissed after more than
 * MaxTouchMissCount taps.
 */
using UnityEngine;
using System.Collections;
using Donuts.Network;
using Donuts.Common;
using UnityEngine.EventSystems;
using System;
using Donuts.Datas;

public class ScoutScreen : MonoBehaviour, IPointerClickHandler
{
	[SerializeField, Header("チェックアニメーション")]
	private SsSprite checkAnim;
	[SerializeField]
	private ScoutTutorialManager scoutTutorialManager;

	/// <summary>
	/// With a limit of 2, the third tap (count 3 &gt; 2) dismisses the icon.
	/// </summary>
	private const int MaxTouchMissCount = 2;
	private const float CheckLoopStartFrame = 8f;
	private const float CheckLoopEndFrame = 27f;
	//A problem in animation.cannot reach 27f since measures will be done in animation.
	private int touchCount = 0;
	private bool haveAppearActionIcon = false;
	private GameObject actionIconObj;

	//スカウトデータがない場合のエラーコード
	private const int NoScoutIdError = 1501;

	//スタミナが足らない場合のエラーコード
	private const int StaminaShortageError = 1502;

	//カードが上限値の場合のエラーコード
	private const int CardMaxError = 1503;

	//レベルが足らない場合のエラーコード
	private const int LevelShortageError = 1504;

	/// <summary>
	/// Fixed check response parsed when ScoutManager.DebugSlotIcon is set, in place of a server
	/// request.
	/// </summary>
	private const string testSlotIcon = "{\"useStamina\":15,\"addProgress\":100,\"getExp\":60,\"getMoney\":656,\"scoutClearFlg\":false,\"levelUpFlg\":false,\"userStatus\":{\"level\":31,\"stamina\":908,\"charisma\":999,\"maxStamina\":999,\"maxCharisma\":999,\"staminaRecoveryTime\":1438326574,\"charismaRecoveryTime\":1438075057,\"money\":269064,\"cardNum\":49,\"maxFriendNum\":17,\"exp\":52290,\"nextLvExp\":3988},\"actionIcon\":{\"iconType\":2},\"raidBattle\":{\"raidRequest\":0}}";

	private ScoutManager scoutManager;

	private NetworkModel.ResScoutCheck datas;

	private GameObject checkAnimObj;

	private bool isLoop;

	private ScoutWalkerManager scoutWalkerManager;

	private ScoutAnimationOrderManager animOrderManager;

	private Vector3 checkAnimePosition;

	private bool isSlotIcon;

	public void Initialize(ScoutManager manager)
	{
		this.scoutManager = manager;
		animOrderManager = scoutManager.gameObject.GetComponent<ScoutAnimationOrderManager>();

		// Looked up by object name, so the scene must contain an object named WalkerManager.
		scoutWalkerManager = GameObject.Find("WalkerManager").GetComponent<ScoutWalkerManager>();

		touchCount = 0;
		haveAppearActionIcon = false;

		isLoop = true;
	}

	public void SetData()
	{
		// Rearms the loop so the next check animation loops again.
		isLoop = true;
	}

	/// <summary>
	/// Ignored while the tutorial forbids scouting. Input stays blocked until the check animation
	/// finishes, and the loop coroutine starts at frame event 8, not right away.
	/// </summary>
	public void onClicked(ButtonWithEvent button)
	{
		if(!scoutTutorialManager.CanScout())
		{
			return;
		}

		InputBlocker.Instance.Block();

		checkAnimePosition = button.PressedPosition;
		GameUtility.Replay(checkAnim);
		checkAnimePosition.z = 10f;
		checkAnim.transform.position = checkAnimePosition;
		checkAnim.ClearFrameEvents();

		checkAnim.AddFrameEvent((int)CheckLoopStartFrame, () =>
		{
			StartCoroutine(checkAnimationLoop(checkAnim));
		});

		// On finish the animation is reset for its next play (start frame 0, PlayCount 0) and
		// hidden, and isLoop is rearmed before input is released.
		checkAnim.AnimationFinished = delegate
		{
			checkAnim.StartFrame = 0f;
			checkAnim.PlayCount = 0;

			checkAnim.gameObject.SetActive(false);

			isLoop = true;

			InputBlocker.Instance.Release();
		};

		scoutWalkerManager.PauseMoveWalkers();

		updateCorrespond();
	}

	// アイテムアイコンがタッチされた時に呼び出される
	public void OnPointerClick(PointerEventData eventData)
	{
		// アイテムアイコンが表示されている時にタッチする（アクション起こせる時にスルーしない）
		if (haveAppearActionIcon)
		{
			touchCount++;

			if (touchCount > MaxTouchMissCount		 // 連続でタッチ回数がカウントを越えた
					&& !SingletonBase<TutorialManager>.Instance.InTutorial) 	// チュートリアルではない
			{
				// カウントリセット.
				touchCount = 0;

				// アイコンではじく.
				animOrderManager.MissActionIcon();

				// アイテムアイコンのゲームオブジェクトを破棄する.
				if (isSlotIcon)
				{
					// Slot icons are only hidden; other icons are destroyed.
					actionIconObj.gameObject.SetActive(false);
				}
				else
				{
					Destroy(actionIconObj);
				}

				// フラグをリセット.
				haveAppearActionIcon = false;
			}
		}
	}

	// アイテムアイコンのタッチを無効化する
	public void DisableItemTouchCount()
	{
		haveAppearActionIcon = false;
		touchCount = 0;
	}

	// アイテムアイコンのタッチのタッチを有効化する
	public void SetItemTouchCount(GameObject itemObj, bool isSlotIcon)
	{
		// Each new icon resets the counter; isSlotIcon decides whether a dismissed icon is hidden
		// or destroyed.
		touchCount = 0;
		actionIconObj = itemObj;
		this.isSlotIcon = isSlotIcon;
		haveAppearActionIcon = true;
	}

	/// <summary>
	/// Keeps playback within frames 8 to 27 while isLoop holds, then moves the end frame to 31 and
	/// sets PlayCount to 1.
	/// </summary>
	private IEnumerator checkAnimationLoop(SsSprite checkAnim)
	{
		checkAnim.StartFrame = CheckLoopStartFrame;
		checkAnim.EndFrame = CheckLoopEndFrame;

		while (isLoop)
		{
			yield return null;
		}

		checkAnim.EndFrame = CheckLoopEndFrame + 4f;
		checkAnim.PlayCount = 1;
	}

	private void updateCorrespond()
	{
		string json = string.Empty;
		NetworkModel.ResScoutCheck debugRes = null;

		// The debug path sends no request: isLoop is cleared and the parsed response goes straight
		// to the exp/gold animation, with no player status or back parameter update.
		if(scoutManager.DebugSlotIcon){
			json = testSlotIcon;
			debugRes = Json.Parse<NetworkModel.ResScoutCheck>(json);
			isLoop = false;
			animOrderManager.SetExpGoldAnim(debugRes);
			return;
		}


		var req = SingletonBase<ApiClient>.Instance.MakeRequest<NetworkModel.ResScoutCheck>(
				new StringParam<long>("scoutId", scoutManager.ScoutId), 
				new StringParam<long>("scoutKind", scoutManager.ScoutKindNum),
				new StringParam<long>("eventId", scoutManager.EventId)
				);

		// Card-limit errors offer Group Lesson or Sell, stamina shortage lists stamina items,
		// anything else shows a plain message. Each passes StartMoveWalkers as a close or OK
		// callback, and isLoop is cleared so the check animation stops looping.
		req.OnError -= req.DefaultError;
		req.OnError += (error) =>
		{
			if(error.errorCode == CardMaxError)
			{
				BasePopUp<SimplePopup>.CreateInstance(
				(popup) =>
				{
					popup.AddTopInformation("所属アイドル数が上限に達しています。\nグループレッスンか売却でアイドル数を\n減らしましょう。");

					popup.AddButton(CanvasButton.Type.GroupLesson, () =>
					{
						SingletonMonoBehaviour<SceneManager>.Instance.LoadSubScene(SubScene.GroupLesson);
					},
					CanvasButton.Type.Sell, () =>
					{
						SingletonMonoBehaviour<SceneManager>.Instance.LoadSubScene(SubScene.Sell);
					});
					popup.OnClose += () =>
					{
						scoutWalkerManager.StartMoveWalkers();
					};
				},
				PopUpAlphaType.Light);
			}
			else if (error.errorCode == StaminaShortageError)
			{
				BasePopUp<SimplePopup>.CreateInstance(
				(popup) =>
				{
					popup.AddTopInformation(error.errorMessage.ToRed(RedType.OnlyLast), HelpID.Stamina);
					popup.AddItemList(ItemEffectType.Stamina);
					popup.OnClose += scoutWalkerManager.StartMoveWalkers;
				},
				PopUpAlphaType.Light);
			}
			else
			{
				SimplePopup.OkMessageWindow(error.errorMessage, scoutWalkerManager.StartMoveWalkers);
			}

			isLoop = false;
		};

		req.OnSuccess += (res) =>
		{
			datas = res;
			isLoop = false;

			// Updates the shared Player status from the response.
			Copier.CopyProperty(datas.userStatus, SingletonBase<Player>.Instance.UserStatus);

			// 通信完了
			animOrderManager.SetExpGoldAnim(datas);

			scoutTutorialManager.ScoutChecked();

			// Writes the back parameter again with the unchanged ScoutId, which also stores it in
			// the session again.
			scoutManager.SetBackParameter(scoutManager.ScoutId);
		};

		StartCoroutine(req.Connect());
	}
}
