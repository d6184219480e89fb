/*
 * Configures a reusable command button: each Set method picks an icon and a label, then adds
 * handlers to the ButtonTapped event inherited from UnitButton. Scene-changing setups use a
 * two-step animation hook. A tap raises BeforeAnimation through PlayAnimation, and the actual load
 * runs only when PlayAnimationCallback raises AfterAnimation. Handlers add to any already
 * attached, so calling two Set methods on one button makes a tap run both; ClearCallback resets
 * only ButtonTapped.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using Donuts.Common;
using Donuts.Network;

using NetworkModel;

using UnityEngine.UI;

public class CommandButton : UnitButton
{
	// ----------------------
	// Fields
	// ----------------------

	// Refs
	[SerializeField]
	private RawImage icon;
	[SerializeField]
	private Image label;
	[SerializeField]
	private Sprite[] normalSprites;
	[SerializeField]
	private Sprite[] pressedSprites;

	// ----------------------
	// Event
	// ----------------------

	public event Action BeforeAnimation;
	public event Action AfterAnimation;

	// ----------------------
	// Public Property
	// ----------------------

	public Color CurrentColor { get; private set; }

	public bool IsAnimatable
	{
		get
		{
			// Only green and red buttons count as animatable; blue ones do not.
			return CurrentColor == Color.Green ||
				   CurrentColor == Color.Red;
		}
	}

	// ----------------------
	// UnityEvent
	// ----------------------

	protected override void Awake()
	{
		base.Awake();
		// New buttons start hidden until callers show them; the OnAbortLoad handler added in
		// LoadOnTap shows them again.
		this.Hide();
	}

	// ----------------------
	// Public Method
	// ----------------------

	public static void CreateInstance(Action<CommandButton> callback)
	{
		SingletonMonoBehaviour<ResourceManager>.Instance.InstantiatePrefab<CommandButton>("Button/CommandButton",
		(button) =>
		{
			callback(button);
		});
	}

	/// <summary>
	/// 色の変更.
	/// </summary>
	public void ChangeColor(Color color)
	{
		CurrentColor = color;
		// The enum value indexes both sprite arrays, so each array needs an entry for Green 0,
		// Blue 1 and Red 2, in that order.
		button.image.sprite = normalSprites[(int)color];
		button.ChangeSpriteState(pressedSprites[(int)color]);
	}

	/// <summary>
	/// ボタンの種類を変更する.
	/// </summary>
	public void ChangeType(Title iconType, Type type)
	{
		// The Type value is cast to SpriteID, so the numbers in Type select the label sprite.
		SingletonMonoBehaviour<ResourceManager>.Instance.LoadSprite((SpriteID)type, (s) =>
		{
			ChangeType(iconType, s);
		});
	}

	/// <summary>
	/// ボタンの種類を変更する.
	/// </summary>
	public void ChangeType(Title iconType, Sprite labelSprite)
	{
		int iconTypeValue = (int)iconType;
		string iconResourceName = "icon_title_";

		// Values above 10000 have their last digit split off: 10012 yields icon_title_1001_2.png,
		// while 25 yields icon_title_25.png.
		if (iconTypeValue > 10000)
		{
			iconResourceName += iconTypeValue / 10 + "_" + iconTypeValue % 10;
		}
		else
		{
			iconResourceName += iconTypeValue;
		}

		iconResourceName += ".png";

		// The icon arrives asynchronously, while the label sprite below is set at once.
		SingletonMonoBehaviour<ResourceManager>.Instance.LoadTexture(iconResourceName, (tex) =>
		{
			icon.texture = tex;
			icon.SetNativeSize();
		});

		label.sprite = labelSprite;
		label.SetNativeSize();
	}

	public void PlayAnimation()
	{
		if (BeforeAnimation != null)
		{
			BeforeAnimation();
		}
	}

	public void PlayAnimationCallback()
	{
		if (AfterAnimation != null)
		{
			AfterAnimation();
		}
	}

	/// <summary>
	/// タップでシーンロードを実行.
	/// </summary>
	public void LoadOnTap(Scene scene, ISceneLoadParameter p = null)
	{
		ButtonTapped += PlayAnimation;

		// The scene loads only after AfterAnimation fires, and Show is added to OnAbortLoad so the
		// button reappears when that event fires.
		AfterAnimation += () =>
		{
			SingletonMonoBehaviour<SceneManager>.Instance.OnAbortLoad += Show;
			SingletonMonoBehaviour<SceneManager>.Instance.LoadScene(scene, p);
		};
	}

	/// <summary>
	/// タップでサブシーンロードを実行.
	/// </summary>
	public void LoadOnTap(SubScene subScene, ISceneLoadParameter p = null)
	{
		ButtonTapped += PlayAnimation;

		AfterAnimation += () =>
		{
			SingletonMonoBehaviour<SceneManager>.Instance.OnAbortLoad += Show;
			SingletonMonoBehaviour<SceneManager>.Instance.LoadSubScene(subScene, p);
		};
	}

	// ガチャ.
	public void SetGacha()
	{
		ChangeType(Title.Gacha, Type.Gacha);
		LoadOnTap(SubScene.Gacha);
	}

	// カードメニュー.
	public void SetUnitEdit()
	{
		ChangeType(Title.UnitSelect, Type.UnitEdit);
		LoadOnTap(SubScene.UnitSelect);
	}

	// ランキング.
	public void SetRanking()
	{
		ChangeType(Title.Ranking, Type.Ranking);

		// Ranking opens a web view directly on tap, without the animation hooks.
		ButtonTapped += () =>
		{
			SingletonMonoBehaviour<WebViewManager>.Instance.Open(WebViewID.Ranking);
		};
	}

	// 応援要請.
	public void SetHelpRequest(long raidBattleId)
	{
		ChangeType(Title.FriendTop, Type.HelpRequest);

		ButtonTapped += () =>
		{
			var request = SingletonBase<ApiClient>.Instance.MakeRequest<ResRaidBattleRequest>
			(
				new StringParam<long>("raidBattleId", raidBattleId)
			);
			// The default error handler is removed so that only the popups below run. Error code
			// 3312 gets a fixed message; any other error shows the server's message.
			request.OnError -= request.DefaultError;
			request.OnError += (error) =>
			{
				if (error.errorCode == 3312)
				{
					SimplePopup.OkMessageWindow("フレンドがいないため、応援要請が\n送れません。フレンドと協力して\nライバルアイドルに挑みましょう。");
				}
				else
				{
					SimplePopup.OkMessageWindow(error.errorMessage);
				}
			};
			request.OnSuccess += (res) =>
			{
				SimplePopup.OkMessageWindow(MessageID.RaidHelpRequestCompleted);
			};

			StartCoroutine(request.Connect());
		};
	}

	// プレゼントBOX.
	public void SetPresentBox()
	{
		ChangeType(Title.Present, Type.PresentBox);
		LoadOnTap(SubScene.Present);
	}

	// フレンド.
	public void SetFriend()
	{
		ChangeType(Title.FriendTop, Type.Friend);
		LoadOnTap(SubScene.Friend);
	}

	// フレンド検索.
	public void SetFriendSearch()
	{
		ChangeType(Title.FriendTop, Type.FriendSearch);
		LoadOnTap(SubScene.FriendSearch);
	}

	// シナリオメニュー.
	public void SetScenario(string fileName, AdvPlayer.SkipType skipType, Action callback)
	{
		ChangeType(Title.ScenarioTop, Type.Scenario);

		ButtonTapped += () =>
		{
			AdvPlayer.CreateInstance(fileName, (player) =>
			{
				// The caller's callback is attached to the player's Finish event before Play
				// starts.
				player.Finish += callback;
				player.AutoDestroy = false;
				player.Play(true, true, skipType);
			}, null);
		};
	}

	// スカウト(イベントスタート).
	public void SetEventScout()
	{
		ChangeType(Title.ScoutSelectCity, Type.Scout);
		ButtonTapped += PlayAnimation;
		AfterAnimation += () =>
		{
			// A stored ScoutLoadParameter resumes the scout in progress; without one, a new event
			// scout starts from the map.
			var loadParameter = SingletonBase<Player>.Instance
				.GetSession<ScoutLoadParameter>(SessionKey.ScoutCheckLastRaid);
			if (loadParameter != null)
			{
				// 進行中のスカウト.
				SingletonMonoBehaviour<SceneManager>.Instance.LoadScene(Scene.Scout, loadParameter);
			}
			else
			{
				// 新規スカウト.
				var mapParam = new MapLoadParameter(ScoutKind.Event);
				SingletonMonoBehaviour<SceneManager>.Instance.LoadSubScene(SubScene.Map, mapParam);
			}
		};
	}

	// あいさつ.
	// memo : フレンド画面の場合、渡したいidが低い方になる可能性があるため、コールバックで取得.
	public void SetGreeting(long userId, FriendMessageManager friendMessageManager)
	{
		// This wraps a fixed id in a function so both overloads share one path; the other overload
		// reads the id at tap time.
		SetGreeting(() => userId, friendMessageManager);
	}

	public void SetGreeting(Func<long> getUserId, FriendMessageManager friendMessageManager)
	{
		ChangeType(Title.OtherPlayersInfo, Type.Greeting);

		ButtonTapped += () =>
		{
			friendMessageManager.ShowGreetingPopup(getUserId());
		};
	}

	// メール.
	// memo : フレンド画面等、複数人を渡す場合はコールバックで渡す.
	public void SetMessage(Func<List<long>> getUserIds, FriendMessageManager friendMessageManager, Action callback = null)
	{
		// The message button starts non-interactable until Enable is called.
		Disable();
		ChangeType(Title.FriendTop, Type.Message);

		ButtonTapped += () =>
		{
			friendMessageManager.ShowMessagePopup(getUserIds(), callback);
		};
	}

	// ユーザーバトル.
	public void SetUserBattle(Func<long> getUserId, long collectionItemId = 0)
	{
		ChangeType(Title.BattleStage, Type.Battle);

		// On tap, the battle starts only when the main unit's total cost does not exceed the
		// current charisma. Otherwise the recovery item list opens and no request is sent.
		ButtonTapped += () =>
		{
			// 消費魅力値が足りない場合.
			if (Player.Instance.GetMainUnit().GetTotalCost() > Player.Instance.GetCurrentCharisma())
			{
				// 魅力値回復アイテム選択ポップアップ.
				SimplePopup.CreateRecoveryItemListWindow(GaugeManager.Type.Charisma);
				return;
			}

			userBattleConnection(getUserId(), collectionItemId);
		};
	}

	// ユーザーバトルAPI通信
	// battle.
	private void userBattleConnection(long userId, long collectionItemId)
	{
		// UIの数値停止.
		StatusGauges statusGauges = GameObject.Find("UserStatusGauges").GetComponent<StatusGauges>();
		// Gauge updates are paused during the request and restarted here only on error. The lookup
		// by name throws if no UserStatusGauges object exists.
		statusGauges.StopUpdate();

		// ユーザーバトルを実行.
		var request = SingletonBase<ApiClient>.Instance.MakeRequest<ResUserBattleResult>
		(
			new StringParam<long>("enemyId", userId),
			new StringParam<long>("collectionItemId", collectionItemId)
		);
		request.OnError += (error) =>
		{
			statusGauges.StartUpdate();
		};
		request.OnSuccess += (res) =>
		{
			// The result is cast to BattleForUserBattleResult, and the user status it carries is
			// applied before the battle scene loads.
			var battle = res.Battle as BattleForUserBattleResult;
            // ユーザーステータスを適用.
			battle.result.userStatus.Apply();

			// The battle scene load is queued on AfterAnimation and PlayAnimation starts the
			// sequence, so loading waits for PlayAnimationCallback.
			AfterAnimation += () =>
			{
				var p = new BattleLoadParameter(res, BattleManager.Type.User);
				SingletonMonoBehaviour<SceneManager>.Instance.LoadScene(Scene.Battle, p);
			};

			PlayAnimation();
		};

		StartCoroutine(request.Connect());
	}

	/// <summary>
	/// These values index normalSprites and pressedSprites in ChangeColor.
	/// </summary>
	public enum Color : int
	{
		Green = 0,
		Blue  = 1,
		Red   = 2
	}

	/// <summary>
	/// These values are cast to SpriteID in ChangeType, so each must match its label sprite's id;
	/// they are not in numeric order.
	/// </summary>
	public enum Type : int
	{
		CommentLog        = 84,
		DeleteComment     = 85,
		DeleteMessage     = 86,
		BattleHistory     = 89,
		FriendSearch	= 97,

		// For SelectCard.
		CheckAll = 120,
		UncheckAll  = 141,
		UnitEdit    = 176,
		AffiliatedIdols = 122,

		// For Lesson.
		Dormitory = 125,
		DormitoryIn  = 95,
		DormitoryOut = 88,

		// For Formation.
		Decide			= 93,
		LessonIdolSelect  = 151,
		LessonPartnerSelect = 163,
		LessonStart		= 152,

		// For StageSelect
		Leave = 99,

		// For Lesson
		Combo = 145,

		// For Battle.
		Battle    = 159,

		// For Map.
		Scout     = 157,

		// For Unit Profile.
		Greeting  = 130,
		Friend    = 162,
		FriendRequest    = 148,
		WithdrawRequest  = 183,
		RemoveFriend	= 184,
		PermitRequest    = 166,
		RejectRequest    = 155,

		// For Scenario.
		LegendBoss		= 101,
		ContinueBattle 	= 92,
		StageBattle 	= 170,
		EventStage 		= 172,
		Scenario 		= 109,

		// For StageResult.
		Produce   = 189,

		// For Menu
		Gacha			= 128,
		PresentBox		= 180,
		Recieve			= 106,
		Shop			= 158,
		BuyCoin     	= 161,
		Message			= 186,
		Sell			= 113,
		Ranking			= 138,

		HelpRequest = 169,

		// For Card.
		AllocatePoints = 171,

		// For MySelectCardList
		Update		= 140,

		// For MessageWindow
		Next = 187,

		// For Scenario
		NormalScenario = 133,
		LegendScenario = 100,
		MemoryScenario = 174,

		// For CardList
		Familiarity = 146,
		Mail = 164
	}
}
