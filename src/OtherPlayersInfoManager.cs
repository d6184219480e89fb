/*
 * Shows another player's profile card, comment and stats, and lets the current player change their
 * friend relation with that player. Start redirects to the player's own info page when the id is
 * their own. Otherwise one request fetches the profile, and its response builds the button row,
 * the character image and the status panel before startTask runs the queued loads. The right-hand
 * button, held in rightButton, is rewired in place after each friend action so that it offers the
 * next step for the new relation.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Donuts;
using Donuts.Network;

public class OtherPlayersInfoManager : SubSceneBase {
	// Property:Title
	// プロパティ:Title
	/// <summary>
	/// ページタイトルをTitle.csから取得します。
	/// </summary>
	/// <value>The title.</value>
	protected override Title title { get { return Title.OtherPlayersInfo; } }
	// EndProperty

	// Field:ボタン宣言
	// フィールド:ボタン宣言
	[SerializeField]
	private ButtonGroupManager buttonGroupManager;
	[SerializeField]
	private FriendMessageManager friendMessageManager;
	[SerializeField]
	private FriendRequestManager friendRequestManager;

	[SerializeField]
	private CharacterImage characterImage;
	[SerializeField]
	private Text name;
	[SerializeField]
	private Text level;
	[SerializeField]
	private Text lastLogIn;
	[SerializeField]
	private Text type;
	[SerializeField]
	private Text idolCount;
	[SerializeField]
	private Text win;
	[SerializeField]
	private Text lose;
	[SerializeField]
	private CanvasButton friendButton;
	[SerializeField]
	private CanvasButton commentLogButton;
	// EndField
	private OtherPlayersInfoLoadParameter loadParam;
	/// <summary>
	/// Set when the button group is built; later friend-action callbacks change this button's type
	/// and tap handler.
	/// </summary>
	private CommandButton rightButton;

	private void Start() {
		loadParam = SceneManager.Instance.LoadParameter as OtherPlayersInfoLoadParameter;
		// Viewing one's own id goes to PlayerInfo instead, and this object is destroyed before any
		// request is made.
		if(loadParam.UserId == Player.Instance.UserStatus.userId) {
			SceneManager.Instance.Redirect(SubScene.PlayerInfo, null, false);
			Destroy(gameObject);
			return;
		}
		startConnection();
	}

	private void startConnection() {
		var request = this.makeSceneRequest<NetworkModel.ResOtherPlayerInfo>(
			new StringParam<long>("userId", loadParam.UserId)
		);
		request.OnSuccess += res => {
			createButton((RelationType) res.relationType, res.friendRequestId);
			characterImage.Initialize(initTask, res.profileCardId);
			characterImage.ShowComment(res.comment);
			createStatusPanel(res);
			startTask();
		};
		StartCoroutine(request.Connect());
	}

	private void createButton(RelationType relationType, long friendRequestId) {
		// Each action configures one button, in order: the greeting button, then the relation
		// button, then a reject button when a request was received.
		var buttonList = new List<System.Action<CommandButton>>();

		buttonList.Add(
			button => button.SetGreeting(loadParam.UserId, friendMessageManager)
		);

		// This is a multicast delegate. Its first handler stores the button in rightButton and the
		// matching case below appends the button's setup, so both run on the same button. A
		// relation that matches no case leaves the button stored but not configured.
		System.Action<CommandButton> addRightButton = button => rightButton = button;

		switch(relationType) {
			case RelationType.NoRelation:
				addRightButton += button => {
					button.ChangeType(Title.FriendTop, CommandButton.Type.FriendRequest);
					button.ButtonTapped += requestFriend;
				};
				break;
			case RelationType.Friend:
				addRightButton += button => {
					button.ChangeType(Title.OtherPlayersInfo, CommandButton.Type.RemoveFriend);
					button.ButtonTapped += removeFriend;
				};
				break;
			case RelationType.Requesting:
				addRightButton += button => {
					button.ChangeType(Title.FriendTop, CommandButton.Type.WithdrawRequest);
					button.ButtonTapped += () => withdrawRequest(friendRequestId);
				};
				break;
			case RelationType.Receiving:
				addRightButton += button => {
					button.ChangeType(Title.FriendTop, CommandButton.Type.PermitRequest);
					button.ButtonTapped += () => permitRequest(friendRequestId);
				};
				break;
		}
		buttonList.Add(addRightButton);

		// A received request gets a third button to reject it; permitRequest and rejectRequest
		// call buttonGroupManager.Pop after they succeed.
		if(relationType == RelationType.Receiving) {
			buttonList.Add(
				button => {
					button.ChangeType(Title.FriendTop, CommandButton.Type.RejectRequest);
					button.ButtonTapped += () => rejectRequest(friendRequestId);
				}
			);
		}

		buttonGroupManager.AddButtonGroup(initTask, buttonList.ToArray());
	}

	private void requestFriend() {
		// The request API takes a list, and one id is sent. The new request id is read from the
		// first entry of the response so that the button can later withdraw that request.
		var userIdList = new List<long>(){ loadParam.UserId };
		friendRequestManager.FriendRequestCorrespond(userIdList, res => {
			rightButton.ChangeType(Title.FriendTop, CommandButton.Type.WithdrawRequest);
			rightButton.ClearCallback();
			rightButton.ButtonTapped += () => withdrawRequest(res.requestList[0].friendRequestId);
		},
		MessageID.FriendSearchRequestResult
		);
	}

	private void removeFriend() {
		// Runs after the server confirms the release; the button becomes a friend request button
		// once the OK popup is closed.
		var resCallback = new System.Action<NetworkModel.ResFriendRelease>(
			_ => {
				SimplePopup.OkMessageWindow(
					"フレンドを解除しました。",
					() => {
						rightButton.ChangeType(Title.FriendTop, CommandButton.Type.FriendRequest);
						rightButton.ClearCallback();
						rightButton.ButtonTapped += requestFriend;
					});
				
			}
		);

		BasePopUp<SimplePopup>.CreateInstance(
			popup => {
				popup.AddTitle();
				popup.AddTopInformation("フレンドを解除しますか？");
				popup.AddButton(
					CanvasButton.Type.Yes,
					() => {
						// The release request is sent only when Yes is chosen; the No button has
						// no action attached.
						var request = ApiClient.Instance.MakeRequest<NetworkModel.ResFriendRelease>(
							new StringParam<long>("userId", loadParam.UserId)
						);
						request.OnSuccess += resCallback;
						StartCoroutine(request.Connect());
					},
					CanvasButton.Type.No
					);
			},
			PopUpAlphaType.Light
		);
	}

	private void withdrawRequest(long friendRequestId) {
		var callId = new List<long>(){friendRequestId};
		friendRequestManager.CancelRequestCorrespond(
			callId,
			_ => {
				rightButton.ChangeType(Title.FriendTop, CommandButton.Type.FriendRequest);
				// The old handler is cleared first, so the previous action does not also fire on
				// the next tap.
				rightButton.ClearCallback();
				rightButton.ButtonTapped += requestFriend;
			},
			"フレンド申請を取り下げました。"
		);
	}

	private void permitRequest(long friendRequestId) {
		var callId = new List<long>(){friendRequestId};
		friendRequestManager.PermitRequestCorrespond(
			callId,
			_ => {
				// Accepting makes the two players friends, so the right button switches to remove
				// friend.
				buttonGroupManager.Pop();
				rightButton.ChangeType(Title.OtherPlayersInfo, CommandButton.Type.RemoveFriend);
				rightButton.ClearCallback();
				rightButton.ButtonTapped += removeFriend;
			}
		);
	}

	private void rejectRequest(long friendRequestId) {
		var callId = new List<long>(){friendRequestId};
		friendRequestManager.RefusalRequestCorrespond(
			callId,
			_ => {
				// Rejecting leaves no relation, so the right button offers a new friend request.
				buttonGroupManager.Pop();
				rightButton.ChangeType(Title.FriendTop, CommandButton.Type.FriendRequest);
				rightButton.ClearCallback();
				rightButton.ButtonTapped += requestFriend;
			},
			"フレンド申請を却下しました。"
		);
	}

	private void createStatusPanel(NetworkModel.ResOtherPlayerInfo res) {
		name.text = res.userName;
		level.text = res.level.ToString();
		lastLogIn.text = res.loginSituation;
		// The type name is looked up in the card type master by the user's type id.
		type.text = CardTypeMaster.GetByPK(res.userTypeId).TypeName;
		// Shows owned cards over the maximum; for example, 12 and 50 give 12/50.
		idolCount.text = string.Format("{0}/{1}", res.cardNum, res.maxCardNum);
		win.text = MessageManager.GetMessage(MessageID.PlayerInfoWin, res.winNum.ToString());
		lose.text = MessageManager.GetMessage(MessageID.PlayerInfoLose, res.loseNum.ToString());
		friendButton.SetType(CanvasButton.Type.Friend);
		friendButton.ButtonTapped += () => {
			// This local shadows the loadParam field and opens the viewed user's friend list.
			var loadParam = new FriendLoadParameter(res.userId, FriendListType.OtherPlayer);
			SceneManager.Instance.LoadSubScene(SubScene.Friend, loadParam, false, false);
		};
		// Passes the same OtherPlayersInfoLoadParameter on, and OtherPlayersCommentLogManager
		// reads the user id from it.
		commentLogButton.ButtonTapped += () => SceneManager.Instance.LoadSubScene(SubScene.OtherPlayersCommentLog, loadParam, false, false);
	}
}
