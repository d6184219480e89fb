/*
 * Runs the unit selection step before a live stage: Start reads the chart, guest and last unit
 * from the player session, requests the unit list and fills a carousel whose nodes report pickups
 * back here. Each pickup stores the unit in the session, updates name, tension and attack, and
 * enables start only for positive tension. Tapping start plays a scale-and-fade effect and posts
 * the start request; on success a voice or tutorial scene plays before the live stage loads.
 */
using Donuts;
using Donuts.Audio;
using Donuts.Common;
using Donuts.Network;
using Extensions;
using NetworkModel;
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class LiveStageUnitSelectManager : LiveStageSubSceneBase
{
	/// <summary>
	/// Duration of both the scale tween and the alpha fade of the start effect.
	/// </summary>
	private const float StartAnimFade = 0.3f;

	protected override BgmID bgm => BgmID.None;

	[SerializeField]
	private MessageBar messageBar;
	[SerializeField]
	private Button unitEdit;
	[SerializeField]
	private Button start;
	[SerializeField]
	private Image startAnimation;
	[SerializeField]
	private LiveStageIcon[] guestIcons;
	[SerializeField]
	private Carousel carousel;
	[SerializeField]
	private UnitNode nodeBase;
	[SerializeField]
	private Image unitName;
	[SerializeField]
	private ImageString tension;
	[SerializeField]
	private ImageString atk;
	[SerializeField]
	private Sprite[] unitSprites;

	private readonly Color DeactiveColor = new Color(0.9f, 0.9f, 0.9f);
	private readonly Vector2 StartAnimScale = new Vector2(2f, 2f);

	private Chart chart;
	private Guest guest;

	/// <summary>
	/// Unit currently picked in the carousel; set by onPickupChange and read by unit edit and
	/// start.
	/// </summary>
	private UserUnit selectingUnit;

	private void Start()
	{
		chart = Player.Instance.GetSession<Chart>(SessionKey.LiveStageChart);
		guest = Player.Instance.GetSession<Guest>(SessionKey.LiveStageGuest);
		UserUnit firstUnit = Player.Instance.GetSession<UserUnit>(SessionKey.LiveStageUnit);
		// Carousel index to open on; stays 0 when no unit is stored in the session.
		int firstPickupNum = 0;

		var req = makeSceneRequest<ResLiveStageUnit>(getCommonParameter());
		req.OnSuccess += delegate (ResLiveStageUnit res)
		{
			chart.PlayBGM();

			if (firstUnit != null)
			{
				firstPickupNum = res.unitList.FirstIndexOf(u => u.userUnitId == firstUnit.userUnitId);
			}

			messageBar.UpdateText(res.message);

			carousel.Initialize(res.unitList.Select(u =>
			{
				UnitNode c = Instantiate(nodeBase);
				c.Initialize(u, chart.Type, () => onPickupChange(u));
				return c;
			}).ToArray(), firstPickupNum, false);

			// The task passed to startTask plays a tutorial scene and then points at the start
			// button, only in the tutorial.
			startTask(() =>
			{
				if (TutorialManager.Instance.InTutorial)
				{
					TutorialManager.Instance.PlayADV(TutorialKind.LiveUnitSelect, () =>
					{
						TutorialPointerManager.Instance.ShowForClickButton(start.gameObject);
					});
				}
			});
		};
		StartCoroutine(req.Connect());

		showTitle(chart);
		showGauge();
		showBackButton();

		if (!TutorialManager.Instance.InTutorial)
		{
			unitEdit.gameObject.SetActive(true);
			unitEdit.onClick.AddListener(() =>
			{
				SceneManager.Instance.LoadSubScene(SubScene.UnitEdit, new UnitEditLoadParameter(selectingUnit));
			});
			unitEdit.AddTapSE();
		}

		tension.Initialize(ImageString.Type.LiveStageUnit);
		atk.Initialize(ImageString.Type.LiveStageUnit);

		// Assumes groupLeaderList has at least as many entries as there are guest icons.
		for (int i = 0; i < guestIcons.Length; i++)
		{
			guestIcons[i].SetData(guest.groupLeaderList[i], chart.Type);
		}
	}

	void onPickupChange(LiveStageUnit unit)
	{
		// Maps the server unit to the player's local UserUnit by id; First throws if none matches.
		selectingUnit = Player.Instance.UserUnitList.First(u => u.userUnitId == unit.userUnitId);

		Player.Instance.SetSession(SessionKey.LiveStageUnit, selectingUnit);
		// Sprites are indexed from unit id 48, so unit 48 uses unitSprites[0] and unit 50 uses
		// unitSprites[2].
		unitName.sprite = unitSprites[selectingUnit.UnitId - 48];
		tension.SetText(unit.unitTotalTension);
		atk.SetText(unit.unitAtkWeightedSum);

		if (unit.unitTotalTension > 0)
		{
			start.interactable = true;
			start.image.color = Color.white;
		}
		else
		{
			start.interactable = false;
			start.image.color = DeactiveColor;
		}
	}

	public void OnGuestLongTap()
	{
		LiveSkillPopup.CreateInstance(guest.groupLeaderList, chart.Type, false);
	}

	public void OnTapStart()
	{
		SoundManager.Instance.PlaySE(SE.ButtonTap);

		// The effect and the start request run only inside the callback passed to CheckSuicide.
		MemoryManager.Instance.CheckSuicide(MemoryManager.Type.LiveStage, () =>
		{
			startAnimation.gameObject.SetActive(true);
			iTween.ScaleAdd(startAnimation.gameObject, iTween.Hash(
				"x", StartAnimScale.x,
				"y", StartAnimScale.y,
				"time", StartAnimFade,
				"easetype", iTween.EaseType.easeOutCubic
			));

			// Fades alpha from 1 to 0 over the same duration, then hides the image and stops its
			// scale tween.
			CanvasRendererFadeConfig config = new CanvasRendererFadeConfig(1f, 0f, StartAnimFade, this, () =>
			{
				startAnimation.gameObject.SetActive(false);
				iTween.Stop(startAnimation.gameObject);
			});

			startAnimation.canvasRenderer.FadeAlpha(config);

			connectLiveStart();
		});
	}

	private void connectLiveStart()
	{
		var param = getCommonParameter();
		param.AddParam(new StringParam<long>("unitId", selectingUnit.userUnitId));

		Request<ResLiveStageStart> req = SingletonBase<ApiClient>.Instance.MakeRequest<ResLiveStageStart>(param);

		req.OnSuccess += delegate (ResLiveStageStart res)
		{
			Action go = () =>
			{
				SoundManager.Instance.Pause();
				SceneManager.Instance.LoadScene(Scene.LiveStage, new LiveStageLoadParameter(res, LiveType.Normal));
			};

			// In the tutorial the scene change waits for a tutorial scene; otherwise input stays
			// blocked while the leader's start voice plays.
			if (TutorialManager.Instance.InTutorial)
			{
				TutorialManager.Instance.PlayADV(go, false);
			}
			else
			{
				InputBlocker.Instance.Block();
				CardMaster card = CardMaster.GetByPK(selectingUnit.GetLeader().UserCard.cardId);
				card.PlayVoice(CharacterVoiceType.LiveStageStart, delegate
				{
					InputBlocker.Instance.Release();
					go();
				});
			}
		};

		StartCoroutine(req.Connect());
	}

	/// <summary>
	/// Parameters shared by the unit list and start requests, taken from the session chart and
	/// guest.
	/// </summary>
	public DefaultParam getCommonParameter()
	{
		DefaultParam param = new DefaultParam();
		param.AddParam(new StringParam<long>("musicId", chart.musicId));
		param.AddParam(new StringParam<long>("difficulty", chart.difficulty));
		param.AddParam(new StringParam<long>("guestUserId", guest.userId));
		param.AddParam(new StringParam<long>("category", chart.category));
		param.AddParam(new StringParam<long>("categorySub1", chart.categorySub1));
		param.AddParam(new StringParam<long>("categorySub2", chart.categorySub2));
		return param;
	}

	private void OnDestroy()
	{
		iTween.Stop(startAnimation.gameObject);
	}
}
