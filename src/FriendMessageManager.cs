/*
 * Shows the greeting and message popups and sends what the user types. A greeting first fetches
 * point info for one user, then shows an editable popup that sends a comment tied to
 * greetingHistoryId. A message goes through an edit popup and a confirm popup, which can return to
 * editing, and is sent to all stored user ids in one request. The last successfully sent text is
 * saved under its key and offered as the default next time.
 */
using System.Collections.Generic;
using UnityEngine;
using Donuts;
using Donuts.Common;
using Donuts.Network;

public class FriendMessageManager : MonoBehaviour
{
	[SerializeField]
	private Sprite popupTitleGreeting;
	[SerializeField]
	private Sprite popupTitleComment;

	/// <summary>
	/// Recipients of the current message, set by ShowMessagePopup and read when sending or
	/// returning to edit.
	/// </summary>
	private List<long> userIds;
	private const string MessageSettingKey = "message";
	private const string GreetingSettingKey = "greetingMessage";

	public void ShowGreetingPopup(long userId, System.Action callback = null)
	{
		Request<NetworkModel.ResGreeting> request = SingletonBase<ApiClient>.Instance.MakeRequest<NetworkModel.ResGreeting>(new StringParam<long>("userId", userId));
		request.OnSuccess += (NetworkModel.ResGreeting res) =>
		{
			BasePopUp<SimplePopup>.CreateInstance((popup) =>
			{
				// Starts from the last sent greeting, or from the default message if none was
				// saved.
				var defaultMessage = SaveManager.GetString(GreetingSettingKey, MessageManager.GetMessage(MessageID.GreetingDefaultMessage));
				string getPointMessage = string.Empty;
				long inputTextLength = defaultMessage.Length;

				// タイトル
				popup.AddTitle(popupTitleGreeting);
				// If both point values are above zero, both are shown. getFriendPoint 0 with
				// commentGetFriendPoint 5 shows only the comment points. Any other mix, such as
				// getFriendPoint 3 with comment points 0, shows the no-point text.
				if(res.getFriendPoint > 0 && res.commentGetFriendPoint > 0)getPointMessage = MessageManager.GetMessage(MessageID.GreetingFirst, res.getFriendPoint, res.commentGetFriendPoint);
				else if(res.getFriendPoint == 0 && res.commentGetFriendPoint > 0) getPointMessage = MessageManager.GetMessage(MessageID.GreetingCanGetCommentPoint, res.commentGetFriendPoint);
				else getPointMessage = MessageManager.GetMessage(MessageID.GetNoPoint);

				popup.AddTopInformation(getPointMessage, HelpID.None);
				// メッセージ入力欄
				popup.AddInputField(defaultMessage, true, 30, true);

				// 「全半角30文字まで入力出来ます」
				popup.AddBottomInformation("全半角30文字まで入力出来ます。\n改行はメッセージ入力完了とみなされます。\n絵文字・一部記号・改行以降は自動で削除されます。\n同じ相手へは、1日1回までフレンドPがもらえます。", TextAnchor.MiddleCenter);
				// 決定ボタン
				popup.AddButton(CanvasButton.Type.Send,
					 () =>
					 {
						 // Sends the text of the first input field.
						 commentCoresspond(res.greetingHistoryId, popup.InputTexts[0], callback);
						 return;
					 },
					// キャンセルボタン
					 CanvasButton.Type.Cancel, null, inputTextLength == 0, false);
			},PopUpAlphaType.Light);
		};
		StartCoroutine(request.Connect());
	}

	/// <summary>
	/// コメント文を返して送る
	/// </summary>
	private void commentCoresspond(long historyId, string comment, System.Action callback)
	{
		// Posts the comment for this greeting history. Only on success is it saved as the next
		// default greeting; then a popup tells whether points were earned, and callback runs after
		// OK.
		Request<NetworkModel.ResGreetingComment> request =
			SingletonBase<ApiClient>.Instance.MakeRequest<NetworkModel.ResGreetingComment>(new StringParam<long>("greetingHistoryId", historyId), new StringParam<string>("comment", comment));

		request.OnSuccess += (NetworkModel.ResGreetingComment res) =>
		{
			SaveManager.SetString(GreetingSettingKey, comment) ;
			string infoMessage = string.Empty;
			if(res.getFriendPoint > 0)
			{
				infoMessage = MessageManager.GetMessage( MessageID.GreetingCommentGetPoint, res.getFriendPoint);
			}else{
				infoMessage = MessageManager.GetMessage(MessageID.GreetingCommentNoPoint);
			}

			BasePopUp<SimplePopup>.CreateInstance((popup) =>
			{
				popup.AddTopInformation(infoMessage, HelpID.None);
				popup.AddButton(CanvasButton.Type.OK, () =>
				{
					if(callback != null) callback();
				}
				, CanvasButton.Type.None, null, false, false);
			},PopUpAlphaType.Light);
		};
		StartCoroutine(request.Connect());
	}

	public void ShowMessagePopup(List<long> userIds, System.Action callback = null, string message = "")
	{
		this.userIds = userIds;
		BasePopUp<SimplePopup>.CreateInstance((popup)=>{
			// An empty message means a fresh open, so the saved or default text is used. A
			// non-empty one comes back from the confirm popup's modify button and is kept.
			if(message == string.Empty) message = SaveManager.GetString(MessageSettingKey, MessageManager.GetMessage(MessageID.MessageDefault));
			// タイトル
			popup.AddTitle(popupTitleComment);
			popup.AddTopInformation(MessageID.MessageTopInformation);
			// メッセージ入力欄
			popup.AddInputField(message, true, 30, true);
			// 「全半角30文字まで入力出来ます」
			popup.AddBottomInformation("全半角30文字まで入力出来ます。\n改行はメッセージ入力完了とみなされます。\n絵文字・一部記号・改行以降は自動で削除されます。\nメッセージの場合フレンドPがもらえません。", TextAnchor.MiddleCenter);
			popup.AddButton(CanvasButton.Type.Confirm, () =>
			{
				// Hands the edited text to the confirm step instead of sending right away.
				showMessageConfrimPopup(popup.InputTexts[0], callback);
			}
			,CanvasButton.Type.Cancel, null, false, false);
		},PopUpAlphaType.Light);
	}

	private void showMessageConfrimPopup(string message, System.Action callback)
	{
		BasePopUp<SimplePopup>.CreateInstance((popup)=>{
			//タイトルなし
			popup.AddTitle(null);
			// メッセージ入力欄
			popup.AddInputField(message, false, 30, true);
			// 「全半角30文字まで入力出来ます」
			popup.AddBottomInformation("全半角30文字まで入力出来ます。\n改行はメッセージ入力完了とみなされます。\n絵文字・一部記号・改行以降は自動で削除されます。\nメッセージの場合フレンドPがもらえません。", TextAnchor.MiddleCenter);
			popup.AddButton(CanvasButton.Type.Send, () =>
			{
				messageCorrespond(message, callback);
			}
			, CanvasButton.Type.Modify, () =>
			{
				// Reopens the editor with the same recipients and the text as typed.
				ShowMessagePopup(userIds, callback, message);
			}, false, false);
		},PopUpAlphaType.Light);
	}

	private void messageCorrespond(string message, System.Action callback)
	{
		// Copies the stored recipients into an array so all of them go in one request.
		long[] userIds = this.userIds.ToArray();
		Request<NetworkModel.ResMessageResult> request =
			SingletonBase<ApiClient>.Instance.MakeRequest<NetworkModel.ResMessageResult>(new ListParam<long>("userId", userIds), new StringParam<string>("comment", message));

		request.OnSuccess += (NetworkModel.ResMessageResult res) =>
		{
			SaveManager.SetString(MessageSettingKey, message);
			SimplePopup.OkMessageWindow(MessageID.MessageSent, (System.Action)null);
			// callback runs right after the sent popup is created, without waiting for OK, unlike
			// the greeting and request flows.
			if(callback != null) callback();
		};
		StartCoroutine(request.Connect());
	}
}
