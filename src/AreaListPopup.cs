/*
 * Builds the city popup as either a scout area list or a legend list, then sets up the back button
 * and an optional voice download button. Each SetData overload fills its list and resolves
 * voiceMaster before calling initialize, because initialize uses voiceMaster to decide whether the
 * voice button is kept. The button's sprites and the has-voice icon follow whether the voice
 * master reports its data as downloaded, and are refreshed after the confirm popup's callback.
 * SetVoiceMaster lets legend list items later swap in their own voice master and icon.
 */
using System.Linq;
using Donuts;
using Donuts.Common;
using Donuts.Model;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 『スカウトS』or『レジェンドリストS』UI
/// </summary>
public class AreaListPopup : BasePopUp<AreaListPopup>
{
	/// <summary>
	/// Passed to AdvPlayer.CheckFirstView for every city whose scout kind is not Singer.
	/// </summary>
	private const int FirstViewID = 2021;

	private Button voiceButton;
	private VoiceDownloadMaster voiceMaster;
	private RawImage hasVoiceIcon;

	private readonly Vector2 TutorialArrowPositoin = new Vector2(-180, 215);

	private void initialize(string cityName, MapManager mapManager)
	{
		backgroundImage.enabled = false;

		// The callback re-activates the map manager's PopupCover once the back button has been set
		// up.
		setBackButton(() => mapManager.PopupCover.gameObject.SetActive(true));

		getChild<Text>("CityName").text = cityName;

		voiceButton = getChild<Button>("VoiceDownloadButton");
		// The voice button stays only when a voice master was found and no tutorial is running; it
		// is moved to the back button's x position and its sprites are set at once.
		if (voiceMaster != null && !TutorialManager.Instance.InTutorial)
		{
			voiceButton.transform.SetPositionX(Returner.Instance.BackButtonPosition.x);
			// voiceMaster is checked again on click because SetVoiceMaster can later replace it
			// with null.
			voiceButton.onClick.AddListener(() => { if (voiceMaster != null) voiceMaster.ShowConfirmPopup(onVoiceStateChange); });
			voiceButton.AddTapSE();
			onVoiceStateChange();
		}
		else
		{
			voiceButton.gameObject.SetActive(false);
		}

		releaseShowBlock();

		this.HideChildTween();
	}

	private void onVoiceStateChange()
	{
		// Chooses the normal or gray sprite; the sprite for the button's other state is taken as
		// the next SpriteID after the chosen one.
		var spriteId = (int)SpriteID.UI_Talk_Download_87_Normal;
		if (!voiceMaster.IsDownloaded())
		{
			spriteId = (int)SpriteID.UI_Talk_Download_Gray_Normal;
		}

		ResourceManager.Instance.LoadSprite((SpriteID)spriteId, s => voiceButton.image.sprite = s);
		ResourceManager.Instance.LoadSprite((SpriteID)spriteId + 1, s => voiceButton.ChangeSpriteState(s));

		// hasVoiceIcon is set only by the scout overload when a voice master exists or by
		// SetVoiceMaster, so it can be null here.
		if (hasVoiceIcon != null)
		{
			hasVoiceIcon.gameObject.SetActive(voiceMaster.IsDownloaded());
		}
	}

	public void SetData(NetworkModel.City city, MapManager mapManager)
	{
		// 各シーンのパラメーター（キャンセル用に必要）
		var p = new ScoutLoadParameter(city);

		// 都市がスカウト可能であること前提で、スカウト種類（歌姫 or ファン）をセットする
		var kind = (ScoutKind)city.scoutKind;

		var areaList = city.areaList.Select(area =>
		{
			// 歌姫とファンスカウトでスカウトの種類（バージンとか）が変わる可能性があるのでここでセッテイング
			area.scoutList.ForEach(s => s.SetMaster(kind));

			return new AreaListData(p, area);
		}).ToList();

		// Takes the first AreaListManager under main, including inactive ones, and activates it
		// before building the list.
		var scoutManager = main.GetComponentsInChildren<AreaListManager>(true)[0];
		scoutManager.gameObject.SetActive(true);
		scoutManager.MakeList(areaList, null);

		// 歌姫シナリオ（エリア・サブ含む）の場合のみ
		if (city.scoutKind == (int)ScoutKind.SingerScenario)
		{
			// ボイスダウンロードに必要なID情報の取得（city）
			var epId = MasterBase<ScoutScenarioMaster>.Find(m => m.CityId == city.cityId).EpisodeId - 1;
			
			voiceMaster = VoiceDownloadMaster.GetByPK((int)VoiceDownloadMaster.VoiceType.Scout, epId);
		}

		if (voiceMaster != null)
		{
			hasVoiceIcon = getChild<RawImage>("HasVoiceIcon");
			hasVoiceIcon.gameObject.SetActive(true);
			ResourceManager.Instance.LoadTexture("voice_mark.png", tex => hasVoiceIcon.texture = tex);
		}

		// The city name comes from the first scout of the first area, so areaList and its first
		// scoutList must not be empty.
		initialize(city.areaList[0].scoutList[0].Master.CityName, mapManager);

		// チュートリアルの矢印を表示
		if (TutorialManager.Instance.InTutorial)
		{
			TutorialPointerManager.Instance.Show(TutorialArrowPositoin);
		}

		// Places this canvas at the sorting order just under ADV scenes, so CheckFirstView below
		// can draw over it.
		setUnderAdvOrder();

		// ファン番組じゃなければ初回ビュー
		if (city.scoutKind != (int)ScoutKind.Singer)
		{
			AdvPlayer.CheckFirstView(FirstViewID);
		}
	}

	public void SetData(string cityName, NetworkModel.UserLegend[] legends, MapManager mapManager)
	{
		var legendManager = main.GetComponentsInChildren<LegendListManager>(true)[0];
		legendManager.gameObject.SetActive(true);
		
		// legends must hold at least one entry, because the first entry's voice master is read
		// next.
		var legendsData = legends.Select(legend => new LegendListData(legend)).ToList();
		
		// ボイスダウンロードに必要なID情報の取得（初回のみでOK）
		voiceMaster = legendsData[0].VoiceMaster;
		
		// Here initialize runs before the list is built, whereas the scout overload builds its
		// list first.
		initialize(cityName, mapManager);
		
		legendManager.MakeList(legendsData);
	}

	/// <summary>
	/// レジェンドリストで呼び出し
	/// </summary>
	/// <param name="data"></param>
	public void SetVoiceMaster(LegendListData data)
	{
		// The icon is replaced together with the master; when the new master is null the button
		// sprites are left as they were.
		voiceMaster = data.VoiceMaster;
		hasVoiceIcon = data.Icon;
		if (voiceMaster != null)
		{
			onVoiceStateChange();
		}
	}
}
