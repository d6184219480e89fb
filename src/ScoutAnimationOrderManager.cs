using System;
using Donuts.Common;
using Donuts.Network;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// スカウト画面の演出（フェード、次へボタン、経験値とお金、ドロップ、アクションアイコン、フィーバー、レベルアップ）を順に再生するクラス
/// </summary>
public class ScoutAnimationOrderManager : MonoBehaviour
{
	private const float FadeDuration = 0.5f;

	private const float FeverFilterAlpha = 0.5f;

	private const int DropImageIndex = 1;

	private const long SlotIconType = 2;

	private const float MinSlotTime = 1f;

	private const float MaxSlotTime = 2f;

	[SerializeField]
	private Image fadeFilter;

	[SerializeField]
	private GameObject nextButton;

	[SerializeField]
	private SsSprite nextButtonAnim;

	[SerializeField, Header("経験値とお金")]
	private SsSprite expGoldAnim;

	[SerializeField]
	private Text expText;

	[SerializeField]
	private Text moneyText;

	[SerializeField, Header("ドロップ")]
	private SsSprite dropAnim;

	[SerializeField, Header("アクションアイコン")]
	private ActionIcon slotActionIcon;

	[SerializeField]
	private SsSprite slotIconAnim;

	[SerializeField]
	private SsSprite iconGetAnim;

	[SerializeField]
	private Image iconGetImage;

	[SerializeField]
	private Text iconGetValue;

	[SerializeField]
	private SsSprite missActionIconAnim;

	[SerializeField, Header("フィーバー")]
	private SsSprite feverAnim;

	[SerializeField]
	private ScoutOtherUserManager otherUserManager;

	[SerializeField]
	private LevelUpAnimationManager levelUpAnim;

	private ScoutManager scoutManager;

	private ScoutScreen scoutScreen;

	private ScoutSpotStatus spotStatus;

	private ScoutWalkerManager walkerManager;

	private FeverTimeManager feverTime;

	private ScoutTutorialManager scoutTutorialManager;

	private Coroutine fadeCoroutine;

	public Image FadeFilter
	{
		get
		{
			return fadeFilter;
		}
	}

	public GameObject NextButton
	{
		get
		{
			return nextButton;
		}
	}

	public void Initialize(ScoutManager manager)
	{
		scoutManager = manager;
		scoutScreen = manager.GetComponentInChildren<ScoutScreen>(true);
		spotStatus = manager.GetComponentInChildren<ScoutSpotStatus>(true);
		walkerManager = manager.GetComponentInChildren<ScoutWalkerManager>(true);
		feverTime = manager.GetComponentInChildren<FeverTimeManager>(true);
		scoutTutorialManager = manager.GetComponentInChildren<ScoutTutorialManager>(true);

		// FeverTimeManager plays the same slot sprite that GetActionIcon starts.
		feverTime.SlotIconAnim = slotIconAnim;

		// All start hidden; play() hides each one again when it finishes.
		foreach (var sprite in new SsSprite[] { expGoldAnim, dropAnim, slotIconAnim, iconGetAnim, missActionIconAnim, feverAnim })
		{
			sprite.gameObject.SetActive(false);
		}

		slotActionIcon.gameObject.SetActive(false);
		otherUserManager.gameObject.SetActive(false);
	}

	public void SetNextButtonAnime(bool isPlay)
	{
		nextButtonAnim.gameObject.SetActive(true);
		if (isPlay)
		{
			GameUtility.Replay(nextButtonAnim);
			nextButtonAnim.PlayCount = 0;
		}
		else
		{
			nextButtonAnim.Pause();
		}
	}

	public void NextButtonAnimeDisable()
	{
		nextButtonAnim.Pause();
		nextButtonAnim.gameObject.SetActive(false);
	}

	/// <summary>
	/// フィルターを0から指定のアルファまで濃くする
	/// </summary>
	public void BackFadeIn(float alpha, float duration, Action onDone = null)
	{
		fade(0f, alpha, duration, false, onDone);
	}

	/// <summary>
	/// フィルターを指定のアルファから消して非表示にする
	/// </summary>
	public void BackFadeOut(float alpha, float duration)
	{
		fade(alpha, 0f, duration, true, null);
	}

	private void fade(float from, float to, float duration, bool hideAtEnd, Action onDone)
	{
		// One fade at a time. A fade cut off here never hides the filter or calls its onDone.
		if (fadeCoroutine != null)
		{
			StopCoroutine(fadeCoroutine);
		}

		fadeFilter.gameObject.SetActive(true);
		// The start alpha is set at once; CrossFadeAlpha animates the renderer alpha in scaled
		// time, not Image.color.
		fadeFilter.canvasRenderer.SetAlpha(from);
		fadeFilter.CrossFadeAlpha(to, duration, false);

		fadeCoroutine = StartCoroutine(GameUtility.WaitSeconds(() =>
		{
			fadeCoroutine = null;
			if (hideAtEnd)
			{
				fadeFilter.gameObject.SetActive(false);
			}

			if (onDone != null)
			{
				onDone();
			}
		}, duration));
	}

	/// <summary>
	/// スカウト結果の演出: 経験値とお金、ドロップ、他ユーザ、レベルアップ、クリアの順に流し、最後にアクションアイコンを出す
	/// </summary>
	public void SetExpGoldAnim(NetworkModel.ResScoutCheck res)
	{
		// Status is updated before any of the animation runs.
		scoutManager.SetResToStatus(res);

		expText.text = res.getExp.ToString();
		moneyText.text = res.getMoney.ToString();
		SoundManager.Instance.PlaySE(SE.ScoutGetMoney);

		// Each step calls the next only when done; a missing drop or other user skips its step.
		play(expGoldAnim, () => showDrop(res, () => showOtherUser(res, () =>
		{
			// The level up is started without waiting for it.
			if (res.levelUpFlg)
			{
				PlayLevelUpAnimation();
			}

			if (res.scoutClearFlg)
			{
				SoundManager.Instance.PlaySE(SE.ScoutClear);
				SetNextButtonAnime(true);
				scoutTutorialManager.SpotClear();
			}

			ResumeBackAnimations(() =>
			{
				if (res.actionIcon != null)
				{
					showActionIcon();
				}
			});
		})));
	}

	private void play(SsSprite sprite, Action onFinish)
	{
		GameUtility.Replay(sprite);
		// Assigned, not added, so only the latest onFinish runs for this sprite.
		sprite.AnimationFinished = s =>
		{
			s.gameObject.SetActive(false);
			if (onFinish != null)
			{
				onFinish();
			}
		};
	}

	private void showDrop(NetworkModel.ResScoutCheck res, Action next)
	{
		if (res.drop == null)
		{
			next();
			return;
		}

		var isCard = res.drop.dropType == ItemType.CARD;
		// Item ids are padded to four digits: 7 gives collect_0007.jpg.
		var fileName = isCard ? CardMaster.GetCardFaceFileName(res.drop.dropId) : "collect_" + res.drop.dropId.ToString("D4") + ".jpg";

		ResourceManager.Instance.LoadTexture(fileName, (texture) =>
		{
			dropAnim.SetTextureAtIndex(DropImageIndex, texture);
			SoundManager.Instance.PlaySE(isCard ? SE.ScoutGetCard : SE.ScoutGetItem);

			play(dropAnim, () =>
			{
				spotStatus.UpdateDropImage(texture);
				if (isCard)
				{
					scoutTutorialManager.CardDrop();
				}
				else
				{
					scoutTutorialManager.ItemDrop();
				}

				next();
			});
		});
	}

	// 他ユーザはパネルがタップされて退場し終えるまで待つ
	private void showOtherUser(NetworkModel.ResScoutCheck res, Action next)
	{
		if (res.otherUser == null)
		{
			next();
			return;
		}

		otherUserManager.OnAllDisappearFinish += () =>
		{
			// Releases the Block taken in DisappearOtherUserAnimation.
			InputBlocker.Instance.Release();
			otherUserManager.gameObject.SetActive(false);
			next();
		};
		otherUserManager.SetAppear(this, res);
	}

	public void DisappearOtherUserAnimation()
	{
		InputBlocker.Instance.Block();
	}

	/// <summary>
	/// 止めていた通行人を動かし、フィルターが出ていれば消してからコールバックを呼ぶ
	/// </summary>
	public void ResumeBackAnimations(Action onDone)
	{
		walkerManager.StartMoveWalkers();

		// Fades from the renderer's current alpha, so a fade cut off midway goes on without a
		// jump.
		if (fadeFilter.gameObject.activeSelf)
		{
			fade(fadeFilter.canvasRenderer.GetAlpha(), 0f, FadeDuration, true, onDone);
		}
		else if (onDone != null)
		{
			onDone();
		}
	}

	private void showActionIcon()
	{
		SoundManager.Instance.PlaySE(SE.ScoutShowActionIcon);
		scoutTutorialManager.ActionItemDrop();

		// Slot icons reuse the placed slotActionIcon; others get a new prefab under the same
		// parent.
		if (feverTime.ActionIconType == SlotIconType)
		{
			slotActionIcon.gameObject.SetActive(true);
			slotActionIcon.Initialize(this, scoutScreen, true);
			return;
		}

		ResourceManager.Instance.InstantiatePrefab<ActionIcon>("Scout/ActionIcon", (icon) =>
		{
			icon.transform.SetParent(slotActionIcon.transform.parent, false);
			icon.Initialize(this, scoutScreen, false);
		});
	}

	/// <summary>
	/// アクションアイコンを取った時: スロットアイコンならスロットを回して止め、アイコン取得を通信する
	/// </summary>
	public void GetActionIcon(Vector3 worldPos)
	{
		scoutScreen.DisableItemTouchCount();
		SoundManager.Instance.PlaySE(SE.ScoutGetActionIcon);
		showGetAnim(worldPos);
		scoutTutorialManager.ActionItemGet();

		// Input stays blocked until finishSlot, which runs on both success and error.
		InputBlocker.Instance.Block();

		// Other icons connect at once without the slot.
		if (feverTime.ActionIconType != SlotIconType)
		{
			connectPushIcon();
			return;
		}

		feverTime.ShowSlot();
		GameUtility.Replay(slotIconAnim);
		slotIconAnim.PlayCount = 0;

		StartCoroutine(GameUtility.WaitSeconds(() =>
		{
			slotIconAnim.Pause();
			feverTime.SetSlotIconNumber();
			// The slot spins for a random 1 to 2 s; the request is made only after it stops.
			connectPushIcon();
		}, UnityEngine.Random.Range(MinSlotTime, MaxSlotTime)));
	}

	private void connectPushIcon()
	{
		var req = SingletonBase<ApiClient>.Instance.MakeRequest<NetworkModel.ResPushIcon>(
			new StringParam<long>("scoutId", scoutManager.ScoutId),
			new StringParam<long>("scoutKind", scoutManager.ScoutKindNum),
			new StringParam<long>("eventId", scoutManager.EventId),
			new StringParam<long>("slotNo", feverTime.SlotNo)
		);

		req.OnError += (error) =>
		{
			finishSlot();
		};

		req.OnSuccess += (res) =>
		{
			// Done first, so input is free before a level up or fever starts.
			finishSlot();

			if (res.userStatus != null)
			{
				Copier.CopyProperty(res.userStatus, SingletonBase<Player>.Instance.UserStatus);
			}

			if (res.staminaRecoveryPoint > 0 || res.charismaRecoveryPoint > 0)
			{
				SoundManager.Instance.PlaySE(SE.ScoutRecover);
			}

			if (res.nicoMessage != null || res.idolMail != null)
			{
				SoundManager.Instance.PlaySE(SE.ScoutGetMail);
			}

			if (res.nicoMessage != null && res.nicoMessage.levelUpFlg)
			{
				PlayLevelUpAnimation();
			}

			if (res.userIcon != null)
			{
				feverTime.UpdateSlotIconImage(res.userIcon.icon1, res.userIcon.icon2, res.userIcon.icon3);
			}

			// Miss clears the slot icons; None leaves them for the next spin.
			var type = feverTime.CheckFeverTime(res);
			if (type == FeverType.Miss)
			{
				SoundManager.Instance.PlaySE(SE.ScoutSlotNG);
				feverTime.ResetSlotIcons();
			}
			else if (type != FeverType.None)
			{
				SoundManager.Instance.PlaySE(SE.ScoutSlotOK);
				startFever();
			}
		};

		StartCoroutine(req.Connect());
	}

	private void finishSlot()
	{
		slotIconAnim.gameObject.SetActive(false);
		feverTime.HideSlot();
		InputBlocker.Instance.Release();
	}

	private void startFever()
	{
		// Walkers stay paused during fever until ResumeBackAnimations restarts them.
		walkerManager.PauseMoveWalkers();
		BackFadeIn(FeverFilterAlpha, FadeDuration);

		feverTime.SetFeverTimeCorrespond(() =>
		{
			GameUtility.Replay(feverAnim);
			feverAnim.PlayCount = 0;
			feverTime.StartFeverTime();
		});
	}

	public void SetFeverIconGetAnim(int value, Vector3 worldPos, long iconType, Sprite icon)
	{
		var se = SE.ScoutGetActionIcon;
		// Other icon types keep the ScoutGetActionIcon sound.
		switch ((FeverIconType)iconType)
		{
			case FeverIconType.Money:
				se = SE.ScoutGetMoney;
				break;
			case FeverIconType.StaminaRecovery:
			case FeverIconType.CharismaRecovery:
				se = SE.ScoutRecover;
				break;
			case FeverIconType.Item:
				se = SE.ScoutGetItem;
				break;
		}

		SoundManager.Instance.PlaySE(se);
		iconGetImage.sprite = icon;
		iconGetValue.text = value.ToString();
		showGetAnim(worldPos);
	}

	private void showGetAnim(Vector3 worldPos)
	{
		iconGetAnim.transform.position = worldPos;
		play(iconGetAnim, null);
	}

	public void MissActionIcon()
	{
		play(missActionIconAnim, null);
	}

	/// <summary>
	/// フィーバー演出を止め、スロットを空にして通常の環境音に戻す
	/// </summary>
	public void StopFeverTimeAnimation()
	{
		feverAnim.Pause();
		feverAnim.gameObject.SetActive(false);
		feverTime.ResetSlotIcons();

		SoundManager.Instance.PlaySE(SE.ScoutWalk, false);
		SoundManager.Instance.PlaySE(SE.ScoutNoise, false);
	}

	// In the tutorial the level up goes on to the status allocation screen.
	public void PlayLevelUpAnimation()
	{
		levelUpAnim.Play(SingletonBase<TutorialManager>.Instance.InTutorial);
	}
}
