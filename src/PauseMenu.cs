/*
 * The in-game pause menu. Show pauses sound and stops time by setting timeScale to 0. Resume hides
 * the menu at once and plays a countdown overlay, and only after it unpauses sound and restores
 * timeScale. Initialize wires the buttons and queues their normal and pressed textures, and it
 * enables the finish button only outside the tutorial and test runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseMenu : MonoBehaviour
{
	[SerializeField]
	private LiveStageManager manager;

	[SerializeField]
	private Button unpause;

	[SerializeField]
	private Button finish;

	[SerializeField]
	private SsSprite anime;

	[SerializeField]
	private SsAnimation pauseAnimeData;

	public void Initialize(TaskQueue task, bool isTest)
	{
		unpause.onClick.AddListener(onTapUnpause);
		unpause.AddTapSE();
		task.EnqueueLoadTexture("button_play.png", (tex) =>
		{
			unpause.image.sprite = tex.ToSprite();
		});
		task.EnqueueLoadTexture("button_play_on.png", tex =>
		{
			unpause.ChangeSpriteState(tex.ToSprite());
		});

		if (!TutorialManager.Instance.InTutorial && !isTest)
		{
			//サンプルシーンとマルチライブなどは配備しない
			finish.gameObject.SetActive(true);
			finish.onClick.AddListener(onTapFinish);
			finish.AddTapSE();
			task.EnqueueLoadTexture("button_end.png", (tex) =>
			{
				finish.image.sprite = tex.ToSprite();
			});
			task.EnqueueLoadTexture("button_end_on.png", tex =>
			{
				finish.ChangeSpriteState(tex.ToSprite());
			});
		}
	}

	private void onTapUnpause()
	{
		//カウントダウン後に再開
		manager.PlayOverlay(OverlayType.CountDown, () =>
		{
			SoundManager.Instance.Unpause();
			Time.timeScale = 1f;
		});
		gameObject.SetActive(false);
	}

	private void onTapFinish()
	{
		BasePopUp<SimplePopup>.CreateInstance(popup =>
		{
			popup.AddTitle(null);
			popup.AddTopInformation(MessageID.LiveStageStopConfirm);
			popup.AddButton(CanvasButton.Type.Yes, () =>
			{
				// Confirming quits to song select for a normal live and to the multi live menu for
				// any other type; No closes the popup with no action.
				manager.MoveScene(manager.Type == LiveType.Normal ? SubScene.SongSelect : SubScene.MultiLiveMenu);
			}, CanvasButton.Type.No, null);
		}, PopUpAlphaType.Light);
	}

	public void Show()
	{
		gameObject.SetActive(true);

		//ポーズ開始
		SoundManager.Instance.Pause();
		Time.timeScale = 0f;
	}
}
