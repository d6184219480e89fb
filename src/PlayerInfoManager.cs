/*
 * Shows the current player's own profile: stats, experience progress, profile card image and
 * comment, plus buttons to the friend list, the comment log and status allocation. Start sends one
 * request. Its response is first copied into Player.Instance.UserStatus, and the panels are then
 * built mostly from that shared status before startTask runs the queued loads. The comment is
 * edited through an edit popup, a confirm popup and a request, after which the shown comment is
 * updated.
 */
using UnityEngine;
using UnityEngine.UI;
using Donuts;
using Donuts.Network;
using System.Linq;

public class PlayerInfoManager : SubSceneBase {
	// Property:Title
	// プロパティ:Title
	/// <summary>
	/// ページタイトルをTitle.csから取得します。
	/// </summary>
	/// <value>The title.</value>
	protected override Title title { get { return Title.PlayerInfo; } }
	// EndProperty

	// Field:ボタン宣言
	// フィールド:ボタン宣言
	[SerializeField]
	private ButtonGroupManager buttonGroupManager;
	[SerializeField]
	private StatusGauges statusGauges;
	[SerializeField]
	private SelectBackgroundManager carouselManager;
	[SerializeField]
	private CharacterImage characterImage;
	// EndField

	[SerializeField]
	private Text name;
	[SerializeField]
	private Text level;
	[SerializeField]
	private Image expGauge;
	[SerializeField]
	private Text nextLvExp;
	[SerializeField]
	private Text type;
	[SerializeField]
	private Text idolCount;
	[SerializeField]
	private Text playerId;
	[SerializeField]
	private Text win;
	[SerializeField]
	private Text lose;
	[SerializeField]
	private CanvasButton changeProfileIdolButton;
	[SerializeField]
	private CanvasButton changeHomeImageButton;
	[SerializeField]
	private CanvasButton changeCommentButton;
	[SerializeField]
	private Sprite greetingLogLabel;
	[SerializeField]
	private Sprite commentPopupTitle;
	private void Start() {
		startConnection();
	}

	private void startConnection() {
		var request = this.makeSceneRequest<NetworkModel.ResPlayerInfo>();
		request.OnSuccess += res => {
			// Copied first because createIdolPanel and createStatusPanel read
			// Player.Instance.UserStatus rather than only the response.
			Copier.CopyProperty(res.userStatus, Player.Instance.UserStatus);
			createButton();
			carouselManager.Initialize(initTask);
			createIdolPanel(res.userStatus);
			createStatusPanel(res.userStatus);
			startTask();
		};
		StartCoroutine(request.Connect());
	}

	private void createButton() {
		buttonGroupManager.AddButtonGroup(initTask,
			button => button.SetFriend(),
			button => {
				button.ChangeType(Title.CommentLog, greetingLogLabel);
				button.LoadOnTap(SubScene.CommentLog);
			},
			button => {
				button.ChangeType(Title.StatusAllocation, CommandButton.Type.AllocatePoints);
				button.LoadOnTap(SubScene.StatusAllocation);
			}
		);
	}

	//Image, Comment
	private void createIdolPanel(NetworkModel.UserStatusForPlayerInfo userStatus) {
		var profileCardId = Player.Instance.UserStatus.profileCardId;
		var profileCard   = Player.Instance.UserCardList.FirstOrDefault(c => c.userCardId == profileCardId);
		// A profile card id of 0 falls back to card master 0. Otherwise the master comes from the
		// owned card with that user card id.
		var cardMaster    = profileCardId != 0 ? profileCard.Master : CardMaster.GetOrDefault(0);

		characterImage.Initialize(initTask, cardMaster.CardId);
		characterImage.ShowComment(userStatus.comment);
	}

	//Status
	private void createStatusPanel(NetworkModel.UserStatusForPlayerInfo resStatus) {
		var status = Player.Instance.UserStatus;

		var userLevelMasters = MasterBase<UserLevelMaster>.Load();
		// The target level is the next level, capped at the last master level, so at the maximum
		// level the gauge uses that level's required exp.
		long nextLv = 0;
		if(Player.Instance.UserStatus.level < userLevelMasters.Last().Level) {
			nextLv = Player.Instance.UserStatus.level + 1;
		}
		else {
			nextLv = userLevelMasters.Last().Level;
		}

		// NecessaryExp of the target level is the total the gauge is measured against.
		int wholeExp = userLevelMasters.Find(l => l.Level == nextLv).NecessaryExp;

		initTask.EnqueueLoadSprite(SpriteID.ScoutExpGauge,
			s => expGauge.sprite = s
		);

		name.text = status.userName;
		level.text = status.level.ToString();
		// For example, with a NecessaryExp of 200 and 50 exp still needed, fillAmount is (200 -
		// 50) / 200 = 0.75.
		expGauge.fillAmount = (float) (wholeExp - resStatus.nextLvExp) / wholeExp;
		nextLvExp.text = resStatus.nextLvExp.ToString();
		type.text = CardTypeMaster.GetByPK(status.userTypeId).TypeName;
		idolCount.text = status.cardNum + "/" + status.maxCardNum;
		playerId.text = resStatus.userCode;
		// The win and lose texts come from message templates filled with the counts.
		win.text = MessageManager.GetMessage(MessageID.PlayerInfoWin, status.winNum);
		lose.text = MessageManager.GetMessage(MessageID.PlayerInfoLose, status.loseNum);
		changeProfileIdolButton.SetType(CanvasButton.Type.ChangeIdol);
		changeProfileIdolButton.ButtonTapped += () => SceneManager.Instance.LoadSubScene(SubScene.SelectProfileIdol);
		// The background carousel is shown as an overlay, and SelectBackgroundManager hides it
		// again.
		changeHomeImageButton.ButtonTapped += () => carouselManager.gameObject.SetActive(true);
		changeCommentButton.SetType(CanvasButton.Type.EditComment);
		// The comment is read at tap time, so a newly saved comment is the one prefilled.
		changeCommentButton.ButtonTapped += () => showCommentEditPopup(characterImage.Comment);
	}

	//Comment
	private void showCommentEditPopup(string text) {
		BasePopUp<SimplePopup>.CreateInstance(
			popup => {
				popup.AddTitle(commentPopupTitle);
				popup.AddTopInformation(MessageID.EditComment);
				// The limit of 30 matches the 30-character note below; the confirm popup calls
				// AddInputField with false as the second argument instead.
				popup.AddInputField(text, true, 30, true);
				popup.AddBottomInformation("コメントはスカウトで出会う相手に通知されます。\n全半角30文字まで入力出来ます。\n改行はメッセージ入力完了とみなされます。\n絵文字・一部記号・改行以降は自動で削除されます。", TextAnchor.MiddleCenter);
				// Confirm passes the text of the first input field on to the confirm popup.
				popup.AddButton(CanvasButton.Type.Confirm, () => showCommentConfirmPopup(popup.InputTexts[0]), CanvasButton.Type.Cancel);
			},
			PopUpAlphaType.Light
		);
	}

	//Comment
	private void showCommentConfirmPopup(string text) {
		BasePopUp<SimplePopup>.CreateInstance(
			popup => {
				popup.AddTitle();
				popup.AddTopInformation(MessageID.ConfirmComment);
				popup.AddInputField(text, false, 30, true);
				popup.AddBottomInformation("コメントはスカウトで出会う相手に通知されます。\n全半角30文字まで入力出来ます。\n改行はメッセージ入力完了とみなされます。\n絵文字・一部記号・改行以降は自動で削除されます。", TextAnchor.MiddleLeft);
				// Modify reopens the edit popup with the entered text, so the two popups can
				// alternate until Decide sends the comment.
				popup.AddButton(CanvasButton.Type.Decide, () => decideCommentConnection(text), CanvasButton.Type.Modify, () => showCommentEditPopup(text));
			},
			PopUpAlphaType.Light
		);
	}

	//Comment
	private void decideCommentConnection(string text) {
		var request = ApiClient.Instance.MakeRequest<NetworkModel.ResPlayerCommentEdit>(new StringParam<string>("comment", text));
		// The shown comment changes only after the server accepts it.
		request.OnSuccess += _ => characterImage.ShowComment(text);
		StartCoroutine(request.Connect());
	}
}
