/*
 * Scenario list row: it shows the number, title and ruby, and toggles the voice mark and download
 * button from the entry's voice data. While the row is picked up, a long title scrolls. The voice
 * button picks the row up, runs the entry's voice callback, then shows the download popup with
 * setVoiceButton as its callback.
 */
using StringTable = Donuts.StringTable;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Donuts;

public class ScenarioNode : ListNodeBase<ScenarioListData, ScenarioListManager, ScenarioScrollList>
{
	[SerializeField]
	private UnityEngine.UI.Text number;
	[SerializeField]
	private UnityEngine.UI.Text title;
	[SerializeField]
	private Text ellipsis;
	[SerializeField]
	private UnityEngine.UI.Text ruby;
	[SerializeField]
	private UnityEngine.UI.Image voiceMark;
	[SerializeField]
	private CanvasButton voiceDownloadButton;
	[SerializeField]
	private RectTransform titleTrans;

	private VoiceDownloadMaster voiceMaster;

	private const int TitleDefaultPositionX = 8;
	private const int TitleMaxSizeX = 288;
	private const int TitleMaskSizeX = 310;
	private const float TitleAnimateSpeed = 100;
	private const float TitleAnimateDelay = 1;

	void Start()
	{
		IsSelectable = true;
		voiceMark.sprite = listManager.VoiceMark;
		voiceDownloadButton.ButtonTapped += () =>
		{
			if(!Data.IsPickuped)
			{
				Pickup();
			}
			if (Data.VoiceCallBack != null)
			{
				Data.VoiceCallBack();
			}
			voiceMaster.ShowConfirmPopup(setVoiceButton);
		};
	}

	public override void ChangeData(int dataId, IListData iData)
	{
		StopAllCoroutines();
		Data = (ScenarioListData)iData;
		number.text = Data.Number;
		title.text = Data.Title;
		ruby.text = Data.Ruby;

		setVoiceButton();
		UpdateData();
	}

	public override void UpdateData()
	{
		base.UpdateData();

		if (Data == null) { return; }

		// A row that is not picked up resets its title; if the title is wider than 288 it is
		// clipped and the ellipsis shown. Otherwise, or when the row is picked up, the title gets
		// its full width.
		if (!Data.IsPickuped)
		{
			iTween.Stop(title.gameObject);
			titleTrans.anchoredPosition = new Vector2(TitleDefaultPositionX, 0);

			if (title.preferredWidth > TitleMaxSizeX)
			{
				titleTrans.SetSizeDeltaX(TitleMaxSizeX);	
				ellipsis.gameObject.SetActive(true);
				return;
			}
		}
		titleTrans.SetSizeDeltaX(title.preferredWidth);
		ellipsis.gameObject.SetActive(false);

		// Only titles wider than the maximum width scroll.
		if (title.preferredWidth <= TitleMaxSizeX)
		{
			return;
		}
		animateText();
	}

	/// <summary>
	/// Moves the title left by its own width at speed 100 after a 1 second delay, then calls
	/// backAnimateText on this object.
	/// </summary>
	private void animateText()
	{
		iTween.MoveAdd(title.gameObject, iTween.Hash("x", -title.preferredWidth, "speed", TitleAnimateSpeed, "easeType", iTween.EaseType.linear, "delay", TitleAnimateDelay, "OnComplete", "backAnimateText", "oncompletetarget", gameObject));
	}

	private void backAnimateText()
	{
		// Places the title just past the 310-wide mask, at x 318, then slides it left by the mask
		// width in half a second and calls animateText, so the scroll loops.
		titleTrans.anchoredPosition = new Vector2(TitleMaskSizeX + TitleDefaultPositionX, 0);
		iTween.MoveAdd(title.gameObject, iTween.Hash("x", -TitleMaskSizeX, "time", .5f, "easeType", iTween.EaseType.linear, "OnComplete", "animateText", "oncompletetarget", gameObject));
	}

	private void setVoiceButton()
	{
		voiceMaster = Data.VoiceMaster;
		voiceDownloadButton.gameObject.SetActive(voiceMaster != null);
		voiceMark.gameObject.SetActive(Data.HasVoice);
		// Without voice data the button stays hidden; with it, the button shows done or download
		// depending on HasVoice.
		if (voiceMaster == null) { return; }
		var setType = Data.HasVoice ? CanvasButton.Type.ListDownloadDone : CanvasButton.Type.ListDownload;
		voiceDownloadButton.SetType(setType);
	}
}
