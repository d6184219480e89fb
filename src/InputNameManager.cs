/*
 * Runs the tutorial step where the player enters a name. Show resets the screen and enables the
 * decision button only while the input field holds text. A tap opens a confirmation popup, and Yes
 * sends the name to the server. On success, the name is stored locally and OnCompleteResisterName
 * is raised.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UniRx;
using Donuts.Network;

public class InputNameManager : MonoBehaviour
{
	[SerializeField]
	private Text message;
	[SerializeField]
	private CanvasButton decisionButton;
	[SerializeField]
	private InputFieldEvent inputField;

	private CompositeDisposable disposables;
	public Action OnCompleteResisterName;

	public void Show()
	{
		gameObject.SetActive(true);
		SoundManager.Instance.PlayBGM(BgmID.MyPage);
		BackgroundManager.Instance.ActivateTriangles();

		message.text = MessageManager.GetMessage(MessageID.TutorialSetName);

		decisionButton.SetType(CanvasButton.Type.Decide);
		decisionButton.IsEnabled = false;
		// The bag is created once and cleared on each Show, so calling Show again drops the old
		// input subscription instead of stacking a second one.
		disposables = disposables ?? new CompositeDisposable();
		disposables.Clear();

		inputField.Initialize(string.Empty);
		inputField.OnValueChangeAsObservable().Subscribe(str => {
			decisionButton.IsEnabled = str.Length > 0;
		}).AddTo(disposables);

		// Removing the handler before adding it keeps exactly one subscription when Show runs more
		// than once.
		decisionButton.ButtonTapped -= onDecisionTapped;
		decisionButton.ButtonTapped += onDecisionTapped;

		BackgroundManager.Instance.SetBackground(Background.WhiteOnly);
	}

	private void onDecisionTapped()
	{
		BasePopUp<SimplePopup>.CreateInstance(popup => {
			popup.AddTitle();
			// The popup reads inputField.text when it is built, but the Yes callback reads it
			// again when pressed. At that moment the popup is still open, so the two values
			// normally match.
			popup.AddTopInformation(MessageID.TutorialSetNameConfirm, inputField.text);
			popup.AddBottomInformation(MessageID.TutorialSetNameWarning);
			popup.AddButton(CanvasButton.Type.Yes, () => resisterName(inputField.text),
			                CanvasButton.Type.No);
		});
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}

	private void resisterName(string userName)
	{
		var req = ApiClient.Instance.MakeRequest<NetworkModel.ResTutorialPlayerName>(new StringParam<string>("userName", userName));
		req.OnSuccess += (res) => {
			// Both the local name update and the callback are skipped when no listener is set,
			// even though the server request has already succeeded.
			if (OnCompleteResisterName != null) {
				Player.Instance.UserStatus.UpdateUserName(userName);
				OnCompleteResisterName();
			}
		};
		StartCoroutine(req.Connect());
	}
}
