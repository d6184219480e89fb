/*
 * Runs the scout scene. Start reads the ScoutLoadParameter handed over by SceneManager,
 * redirecting to the map when there is none, then loads the master for the scout kind and requests
 * the scout main data. On success Show sets up the screen, spot status, fever time, walker and
 * animation components and may play an opening scenario. updateScoutScene then pushes the response
 * into them while input stays blocked until the walker's callback fades the scene in. OnNextSpot
 * either requests the next spot or leaves the scene; a next-spot response refreshes the scene in
 * place or plays the boss arrival and loads the pre-boss battle scene.
 */
using System;
using Donuts.Common;
using UnityEngine;
using System.Collections;
using Donuts.Network;

public class ScoutManager : MainSceneBase
{
	[SerializeField]
	private ScoutScreen scoutScreen;

	[SerializeField]
	private ScoutSpotStatus spotStatus;

	[SerializeField]
	private ScoutUserStatus userStatus;

	[SerializeField]
	private ScoutWalkerManager scoutWalker;

	[SerializeField]
	private FeverTimeManager feverTime;

	[SerializeField]
	private SsSprite bossArrivalAnim;

	[SerializeField]
	private BossAppearIcon bossAppearIcon;

	[SerializeField]
	private ScoutTutorialManager scoutTutorialManager;

	private const float FadeAlpha = 1f;

	private const float FadeDuration = 0.5f;

	/// <summary>
	/// Delay in setFadeOut before the fade-out starts.
	/// </summary>
	private const float SetupTime = 0.3f;

	/// <summary>
	/// With this error code the next-spot popup's OK button leaves the scene; ScoutScreen uses the
	/// same value for missing scout data.
	/// </summary>
	private const int ScoutIDError = 1501;

	private const float WaitAfterBossAnimation = 1f;

	/// <summary>
	/// Texture slot in bossArrivalAnim that receives the boss's stand-up illustration.
	/// </summary>
	private const int BossImageIndex = 48;

	private NetworkModel.ResScoutMain resMain;

	private GameObject nextButton;

	private Vector3 nextButtonDefaultPos;

	private Texture bossImage;

	private ScoutLoadParameter scoutParam;

	private ScoutAnimationOrderManager animOrderManager;

	/// <summary>
	/// Taken from each response's NextFlg; OnNextSpot uses it to choose between requesting the next
	/// spot and exiting.
	/// </summary>
	private bool canNextSpot;

	protected override bool hasBackBtn
	{
		get
		{
			return true;
		}
	}

	protected override bool hasMyPageBtn
	{
		get
		{
			return true;
		}
	}

	/// <summary>
	/// When set, ScoutScreen skips the check request and feeds a fixed JSON response into the
	/// exp/gold animation.
	/// </summary>
	public bool DebugSlotIcon;

	/// <summary>
	/// Starts from the load parameter and is overwritten by every response in updateScoutScene, so
	/// later requests use the current spot.
	/// </summary>
	public long ScoutId { get; private set; }

	public long ScoutKindNum { get; private set; }

	public long EventId { get; private set; }

	public ScoutMaster Master { get; private set; }

	public ScoutBossMaster BossMaster { get; private set; }

	public IResScout scoutResponce { get; private set; }

	/// <summary>
	/// Show reads resMain, so the scene can only be shown after the main request succeeds.
	/// loadMaster runs here before the request and again in updateScoutScene once ScoutId may have
	/// changed.
	/// </summary>
	private void Start()
	{
		// パラメータをチェック
		this.scoutParam = SingletonMonoBehaviour<SceneManager>.Instance.LoadParameter as ScoutLoadParameter;

		// 存在しない場合はマップ画面に戻す
		if (this.scoutParam == null) {
				// 直接起動された場合のためのパラメータも用意しておく
				var mapLoadParam = new MapLoadParameter(ScoutKind.Normal, -1);
				SingletonMonoBehaviour<SceneManager>.Instance.Redirect(SubScene.Map, mapLoadParam);
				// Destroying the object triggers OnDestroy, which runs resetDatas.
				Destroy(this.gameObject);
				return;
		}

		this.ScoutId = scoutParam.ScoutId;
		this.ScoutKindNum = scoutParam.ScoutKind;
		this.EventId = scoutParam.EventId;

		loadMaster();

		// scenarioFlg is sent as a number through Convert.ToInt64, true becoming 1 and false 0.
		var req = makeSceneRequest<NetworkModel.ResScoutMain>(
			new StringParam<long>("scoutId", ScoutId),
			new StringParam<long>("scoutKind", ScoutKindNum),
			new StringParam<long>("eventId", EventId),
			new StringParam<long>("scenarioFlg", Convert.ToInt64(scoutParam.ScenarioFlg))
		);

		req.OnSuccess += (res) =>
		{
			resMain = res;
			// Copies the server's user status into the shared Player so other screens see the new
			// values.
			Copier.CopyProperty(res.userStatus, SingletonBase<Player>.Instance.UserStatus);
			SetBackParameter(ScoutId);
			Show();
		};
		StartCoroutine(req.Connect());
	}

	public override void Show()
	{
		// animOrderManager, NextButton and FadeFilter become usable only from here on. The filter
		// is turned on before the components are initialised so the scene stays covered while they
		// are set up.
		animOrderManager = GetComponent<ScoutAnimationOrderManager>();
		animOrderManager.FadeFilter.gameObject.SetActive(true);

		initializeComponents();

		nextButton = animOrderManager.NextButton;
		nextButtonDefaultPos = nextButton.transform.position;

		// The opening scenario plays only when the parameter asks for it, the scout is Normal and
		// no tutorial is running; the scene starts on the player's Finish event. Only the other
		// branch calls scoutTutorialManager.SceneLoaded.
		if(scoutParam.ScenarioFlg && ScoutKindNum == (long)ScoutKind.Normal && !SingletonBase<TutorialManager>.Instance.InTutorial)
		{
			string fileName = Master.GetScenarioFileName(ScoutScenarioType.Opening);
			AdvPlayer.CreateInstance(fileName, (player) =>
			{
				player.Finish += delegate
				{
					startScoutMain();
					updateScoutScene(resMain);
				};
				player.Play(true, false, AdvPlayer.SkipType.HasRecollection);
			});
		}
		else
		{
			scoutTutorialManager.SceneLoaded();
			
			startScoutMain();
			updateScoutScene(resMain);
		}

		// base.Show runs as soon as either branch has been started, without waiting for the
		// scenario's Finish.
		base.Show();
	}

	public override void Hide()
	{
		resetDatas();
		base.Hide();
	}

	private void initializeComponents()
	{
		scoutScreen.Initialize(this);
		spotStatus.Initialize(this);
		animOrderManager.Initialize(this);
		feverTime.Initialize(this);
		bossAppearIcon.Initialize(false);
		// The walker gets the callback that starts setFadeOut, so the walker decides when the
		// scene fades in and input is released.
		scoutWalker.Initialize(
			this,
			() =>
			{
				StartCoroutine(setFadeOut());
			}
		);
	}

	/// <summary>
	/// Only Event scouts let the raid battle state drive the boss icon blink; other kinds hide the
	/// icon. The filter is set black and active, so the scene stays covered until setFadeOut.
	/// </summary>
	private void startScoutMain()
	{
		SoundManager.Instance.PlaySE(SE.ScoutWalk, false);
		SoundManager.Instance.PlaySE(SE.ScoutNoise, false);
		
		if (ScoutKindNum == (long)ScoutKind.Event) 	{
				bossAppearIcon.SetBlink(resMain.raidBattle);
		}
		else {
				bossAppearIcon.gameObject.SetActive(false);
		}

		animOrderManager.FadeFilter.color = Color.black;
		animOrderManager.FadeFilter.gameObject.SetActive(true);
	}

	/// <summary>
	/// Shared through IResScout by the first ResScoutMain and every ResScoutNext. It blocks input,
	/// reloads the master for the possibly new ScoutId, then refreshes background, BGM and
	/// components. The block is released by setFadeOut on first load and by connectScoutNext's
	/// success handler after that.
	/// </summary>
	private void updateScoutScene<T>(T res) where T : IResScout
	{
		ScoutId = res.ScoutId;

		canNextSpot = res.NextFlg;

		InputBlocker.Instance.Block();

		loadMaster();

		SingletonMonoBehaviour<BackgroundManager>.Instance.SetBackground(Master.SettingMaster.BgImageName);
			
		SoundManager.Instance.PlayBGM(Master.SettingMaster.BgmSoundName, false);
		
		spotStatus.SetData(res);
		scoutScreen.SetData();
		scoutWalker.SetData();
		feverTime.SetData(res);

		// At progress 100 the next button moves 113 units left of its stored default x and
		// animates; otherwise it returns to the default x. In both cases z is set to 0.
		if (res.Progress == 100)
		{
			nextButton.transform.position = new Vector3(nextButtonDefaultPos.x + -113f, nextButton.transform.position.y, 0f);
			animOrderManager.SetNextButtonAnime(true);
		}
		else
		{
			nextButton.transform.position = new Vector3(nextButtonDefaultPos.x, nextButton.transform.position.y, 0f);
			animOrderManager.NextButtonAnimeDisable();
		}
	}

	/// <summary>
	/// Normal looks the master up by primary key, Event through the raid lookup; any other kind
	/// leaves Master unchanged.
	/// </summary>
	private void loadMaster()
	{
		if(ScoutKindNum == (long)ScoutKind.Normal) {
				Master = ScoutMaster.GetByPK(ScoutId);
		}
		else if(ScoutKindNum == (long)ScoutKind.Event) {			
				Master = ScoutMaster.GetRaid(ScoutId);
		}
	}

	/// <summary>
	/// Waits SetupTime (0.3 s), starts the fade-out and waits FadeDuration (0.5 s), so input is
	/// released about 0.8 s after the walker callback. The tutorial is told afterwards.
	/// </summary>
	private IEnumerator setFadeOut()
	{
		yield return new WaitForSeconds(SetupTime);

		animOrderManager.BackFadeOut(FadeAlpha, FadeDuration);

		yield return new WaitForSeconds(FadeDuration);
		InputBlocker.Instance.Release();

		scoutTutorialManager.SceneFadeIn();
	}

	public void SetResToStatus(NetworkModel.ResScoutCheck res)
	{
		// Passes one check response to the spot, user and fever displays.
		spotStatus.UpdateSpotData(res);
		userStatus.UpdateUserData(res);
		feverTime.UpdateUserData(res);
	}

	public void OnNextSpot()
	{
		if (canNextSpot)
		{
			connectScoutNext();
		}
		else
		{
			exitScout();
		}
	}

	private void connectScoutNext()
	{
		var req = SingletonBase<ApiClient>.Instance.MakeRequest<NetworkModel.ResScoutNext>(
				new StringParam<long>("scoutId", ScoutId),
				new StringParam<long>("scoutKind", ScoutKindNum),
				new StringParam<long>("eventId", EventId)
		);

		// The default error handler is removed so only the handling below runs.
		req.OnError -= req.DefaultError;
		req.OnError += (error) =>
		{
			// For the missing-scout error input is released and the popup's only button, OK,
			// leaves the scene; other errors show a plain message.
			if (error.errorCode == ScoutIDError)
			{
				InputBlocker.Instance.Release();
				BasePopUp<SimplePopup>.CreateInstance(
				(popup) =>
				{
					popup.AddTopInformation(error.errorMessage);
					popup.AddButton(CanvasButton.Type.OK, exitScout, CanvasButton.Type.None, null);
				},
				PopUpAlphaType.Light);
			}
			else {
				SimplePopup.OkMessageWindow(error.errorMessage, null);
			}
		};

		req.OnSuccess += (res) =>
		{
			// Input stays blocked through the fade. The non-boss path releases it after updating,
			// the boss path in waitBossArrivalAnimation.
			InputBlocker.Instance.Block();
			scoutTutorialManager.MoveToNextSpot();

			// 次のスカウト情報をセット
			animOrderManager.BackFadeIn(FadeAlpha, FadeDuration, () =>
					{
						scoutWalker.ResetData();
						// The walker is reset before GameUtility.WaitFrame runs the refresh.
						StartCoroutine(GameUtility.WaitFrame(() =>
							{
								if(!res.bossBattle) {
									SetBackParameter(res.ScoutId);
									
									Copier.CopyProperty(res.userStatus, SingletonBase<Player>.Instance.UserStatus);

									updateScoutScene(res);

									InputBlocker.Instance.Release();
								}
								else {
									// updateScoutScene is not called on this path, so the boss
									// leader comes from the party id of the spot just finished.
									// The illustration must finish loading before the coroutine
									// puts it into the sprite.
									BossMaster = ScoutBossMaster.GetLeader(
											Master.ScoutBossPartyId);

									SingletonMonoBehaviour<ResourceManager>.Instance.LoadTexture(
											CardMaster.GetStandUpIllustFileName(
												BossMaster.BossId),
											(texture) =>
											{
												bossImage = texture;

												StartCoroutine(waitBossArrivalAnimation(res));
											});
								}
							}));
					});
		};

		StartCoroutine(req.Connect());
	}

	private void exitScout()
	{
		SingletonMonoBehaviour<SceneManager>.Instance.Back();
	}

	/// <summary>
	/// Fades the cover out while the arrival animation is prepared and paused, starts it after
	/// FadeDuration and checks each frame until its last frame. The filter then turns white and
	/// fades back in. After WaitAfterBossAnimation the animation is hidden and input released.
	/// </summary>
	private IEnumerator waitBossArrivalAnimation(NetworkModel.ResScoutNext res)
	{
		animOrderManager.BackFadeOut(FadeAlpha, FadeDuration);

		GameUtility.Replay(bossArrivalAnim);
		// Clearing first means only the handler added below runs on frame 85, where the boss sound
		// plays.
		bossArrivalAnim.ClearFrameEvents();
		bossArrivalAnim.AddFrameEvent(85, () =>
		{
			SoundManager.Instance.PlaySE(SE.ScoutShowScenarioBoss, true);
		});

		bossArrivalAnim.SetTextureAtIndex(BossImageIndex, bossImage);
		bossArrivalAnim.Pause();


		yield return new WaitForSeconds(FadeDuration);

		bossArrivalAnim.Play();

		while (!bossArrivalAnim.IsLastFrame())
		{
			yield return null;
		}

		animOrderManager.FadeFilter.color = Color.white;

		animOrderManager.BackFadeIn(FadeAlpha, FadeDuration);

		yield return new WaitForSeconds(WaitAfterBossAnimation);

		bossArrivalAnim.gameObject.SetActive(false);

		InputBlocker.Instance.Release();

		// Looks for the pre-battle scenario of the current city and area. If none is found, the
		// response's scenarioFlg is false or a tutorial is running, the pre-boss scene loads
		// directly.
		var scenarioMaster = MasterBase<ScoutScenarioMaster>.Find(
				m => m.CityId == Master.CityId
				&& m.AreaId == Master.AreaId
				&& m.ScenarioType == (int)ScoutScenarioType.PreBattle
		); 

		if(res.scenarioFlg
		&& scenarioMaster != null
		&& !SingletonBase<TutorialManager>.Instance.InTutorial)
		{
			AdvPlayer.CreateInstance(Master.GetScenarioFileName(ScoutScenarioType.PreBattle), (player) =>
			{
				animOrderManager.FadeFilter.color = Color.black;

				// AutoDestroy is turned off and loadPreBossScene runs on Finish, with the filter
				// black again behind the scenario.
				player.AutoDestroy = false;
				player.Finish += loadPreBossScene;
				player.Play(true, false, AdvPlayer.SkipType.HasRecollection);
			});
		}
		else 
		{
			loadPreBossScene();
		}
	}

	private void loadPreBossScene()
	{
		PreBossBattleLoadParameter param = new PreBossBattleLoadParameter();
		// Hands the current ScoutId and kind to the pre-boss battle scene.
		param.SetScoutBossParam(ScoutId, ScoutKindNum);
		SingletonMonoBehaviour<SceneManager>.Instance.LoadSubScene(SubScene.PreBossBattle, param);
	}

	private void OnDestroy()
	{
		resetDatas();
	}

	/// <summary>
	/// Shared by Hide and OnDestroy; StopAllCoroutines also ends a running fade or boss animation
	/// wait on this component.
	/// </summary>
	private void resetDatas()
	{
		StopAllCoroutines();
		SoundManager.Instance.StopSE();
		scoutWalker.ResetData();
	}

	public void SetBackParameter(long scoutId)
	{
		// scenarioFlg is false, so coming back through this parameter never replays the opening
		// scenario. It is stored under the raid session key for Event scouts, otherwise under the
		// normal key, and also becomes SceneManager's back parameter.
		var param = new ScoutLoadParameter(scoutId, ScoutKindNum, EventId, false);
		SessionKey key = SessionKey.ScoutCheckLast;
		if (ScoutKindNum == (long)ScoutKind.Event) {
				key = SessionKey.ScoutCheckLastRaid;
		}
		SingletonBase<Player>.Instance.SetSession(key, param);
		SingletonMonoBehaviour<SceneManager>.Instance.ChangeBackParameter(param);
	}
}
