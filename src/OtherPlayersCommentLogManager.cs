/*
 * Shows another player's comment log. Start reads the user id from the scene load parameter and
 * requests that user's greeting history. On success it adds the delete-comment and delete-message
 * button groups, then calls the base initialize and makeList with the greeting tab, then
 * startTask.
 */
using UnityEngine;
using System;
using Donuts;
using Donuts.Network;

public class OtherPlayersCommentLogManager : CommonCommentLogManager {
	protected override int titleSubId { get { return 1; } }

	private long userId;

	private void Start() {
		var loadParam = SceneManager.Instance.LoadParameter as OtherPlayersInfoLoadParameter;
		userId = loadParam.UserId;

		startConnection();
	}

	private void startConnection() {
		var request = this.makeSceneRequest<NetworkModel.ResGreetingHistory>(
			new StringParam<long>("userId", userId)
		);
		request.OnSuccess += createPage;
		StartCoroutine(request.Connect());
	}

	private void createPage(NetworkModel.ResGreetingHistory res) {
		buttonGroupManager.AddButtonGroup(initTask,
			(CommandButton button) => {
				button.ChangeType(Title.CommentLog, CommandButton.Type.DeleteComment);
				// The buttons start disabled; the base class enables them through ToggleAll when
				// entries are picked up or selected.
				button.IsEnabled = false;
				button.ButtonTapped += () => confirmDeleteComment(deleteGreeting);
			}
		);
		buttonGroupManager.AddButtonGroup(initTask,
			(CommandButton button) => {
				button.ChangeType(Title.CommentLog, CommandButton.Type.DeleteMessage);
				button.IsEnabled = false;
				button.ButtonTapped += () => confirmDeleteComment(deleteMessage);
			}
		);

		initialize(
			res.historyList,
			res.messageList
		);
		makeList(Type.Greeting);
		startTask();
	}

	protected override bool canPlayerDeleteNode(CommentLogListData data) {
		// Only entries whose UserId matches the current player's can be deleted here.
		return data.UserId == Player.Instance.UserStatus.userId;
	}
}
