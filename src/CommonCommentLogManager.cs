/*
 * Shows a two-tab comment log, with greeting history on one tab and messages on the other, and
 * deletes selected entries through the server. A subclass fetches the data and adds its button
 * groups. It then calls initialize and makeList before starting the shared initTask: initialize
 * fills both lists and queues the tab label loads, and makeList hands the lists to listManager.
 * Tab taps run switchTab, which rewires the list callbacks and changes the visible button group. A
 * deletion passes through confirmDeleteComment, then deleteGreeting or deleteMessage, then
 * onDeleteComplete, which shows the tab again.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Donuts;
using Donuts.Network;

public class CommonCommentLogManager : SubSceneBase {
	// Property:Title
	// プロパティ:Title
	/// <summary>
	/// ページタイトルをTitle.csから取得します。
	/// </summary>
	/// <value>The title.</value>
	protected override Title title { get { return Title.CommentLog; } }
	// EndProperty

	// Field:ボタン宣言
	// フィールド:ボタン宣言
	[SerializeField]
	protected ButtonGroupManager buttonGroupManager;
	// EndField

	// Field:タブ
	[SerializeField]
	protected TabManager tabManager;
	// EndField

	// Field:リスト
	/// <summary>リストの管理者</summary>
	[SerializeField]
	protected CommentLogListManager listManager;
	/// <summary>
	/// Holds greetingDataList at index 0 and messageDataList at index 1, matching the Type values,
	/// so (int)type picks the list for a tab.
	/// </summary>
	private List<List<CommentLogListData>> dataList;
	// EndField

	private List<CommentLogListData> greetingDataList = new List<CommentLogListData>();
	private List<CommentLogListData> messageDataList = new List<CommentLogListData>();

	// タブ切り替えのボタンの状態
	public enum Type {
		/// <summary>
		/// These values also serve as tab indexes: Greeting is 0 and Message is 1, as used by
		/// listManager.Switch, listManager.UpdateData and dataList.
		/// </summary>
		Greeting,
		Message
	}

	// Method:Initialize
	// メソッド:Initialize
	/// <summary>ページの初期化処理を行います。</summary>
	protected void initialize(
		NetworkModel.History[] historyList,
		NetworkModel.Message[] messageList
	) {
		// Entries are appended without clearing the lists, so a second call would add the same
		// entries again.
		historyList.ForEach(
			greeting => greetingDataList.Add(new CommentLogListData(greeting))
		);
		messageList.ForEach(
			message => messageDataList.Add(new CommentLogListData(message))
		);

		dataList = new List<List<CommentLogListData>>{
			greetingDataList, messageDataList
		};

		// The tab label sprites load as initTask steps. Each sprite callback sets a tab label and
		// a tap handler, which switches the list and shows the button group whose index is the tab
		// location cast to int.
		tabManager.SetUp(initTask);
		initTask.EnqueueLoadSprite(SpriteID.TabLabelGreeting, s => {
			var location = TabLocation.First;
			tabManager[location].SetLabel(s);
			tabManager[location].AddDelegate(() => {
				switchTab(Type.Greeting);
				buttonGroupManager.SwitchGroup((int) location);
			});
		});
		initTask.EnqueueLoadSprite(SpriteID.TabLabelMessage, s => {
			var location = TabLocation.Second;
			tabManager[location].SetLabel(s);
			tabManager[location].AddDelegate(() => {
				switchTab(Type.Message);
				// Only the message tab disables the buttons before switching groups; the greeting
				// tab switches groups without that step.
				buttonGroupManager.DisableAll();
				buttonGroupManager.SwitchGroup((int) location);
			});
		});
	}

	protected void makeList(Type type) {
		setNodeTappedCallback(type);

		listManager.CanPlayerDeleteNode = canPlayerDeleteNode;
		listManager.SetUp(initTask, dataList);
		// MakeList is queued rather than run at once, so it builds after the earlier queued loads
		// and calls initTask.Next to let the queue continue.
		initTask.Enqueue(() => listManager.MakeList(initTask.Next));
	}

	protected virtual void switchTab(Type type) {
		setNodeTappedCallback(type);

		listManager.CanPlayerDeleteNode = canPlayerDeleteNode;
		listManager.Switch((int) type);
	}

	/// <summary>
	/// The base rule lets every node be deleted; subclasses narrow it.
	/// </summary>
	protected virtual bool canPlayerDeleteNode(CommentLogListData data) {
		return true;
	}

	/// <summary>
	/// The greeting tab reacts to pickup changes and the message tab to selection changes. The
	/// other callback is set to null so that handlers from the previous tab stop firing.
	/// </summary>
	private void setNodeTappedCallback(Type type) {
		if (type == Type.Greeting) {
			listManager.OnSelectChange = null;
			listManager.OnPickupChange = onPickupChange;
		}
		else {
			listManager.OnSelectChange = onSelectChange;
			listManager.OnPickupChange = null;
		}
	}

	protected virtual void onSelectChange(bool isSelected) {
		buttonGroupManager.ToggleAll(isSelected);
	}

	protected virtual void onPickupChange() {
		// Enables the delete buttons when any entry is picked up and disables them otherwise.
		buttonGroupManager.ToggleAll(listManager.IsPickuped());
	}

	protected void confirmDeleteComment(System.Action<List<long>> callback) {
		// Ids are captured when the popup opens, so the Yes button deletes the entries that were
		// selected at that moment.
		var commentIdList = listManager.GetSelectedData().Select(
			data => data.CommentHistoryId
		).ToList();

		BasePopUp<SimplePopup>.CreateInstance(popup => {
			popup.AddTitle();
			popup.AddTopInformation(MessageID.ConfirmCommentDelete);
			popup.AddButton(
				CanvasButton.Type.Yes,
				() => callback(commentIdList),
				CanvasButton.Type.No, null,
				false, false
			);
		}, PopUpAlphaType.Light);
	}

	protected void deleteGreeting(List<long> commentHistoryIdList) {
		var request = ApiClient.Instance.MakeRequest<NetworkModel.ResGreetingCommentDelete>(
			new ListParam<long>("greetingHistoryId", commentHistoryIdList)
		);

		request.OnSuccess += _ => {
			// Every greeting whose id was sent in the request is removed locally.
			greetingDataList.RemoveAll(data => commentHistoryIdList.Contains(data.CommentHistoryId));
			// Pushes the reduced greeting list back into the list view at tab index 0.
			listManager.UpdateData((int) Type.Greeting, greetingDataList);

			onDeleteComplete(Type.Greeting);
		};

		StartCoroutine(request.Connect());
	}

	protected void deleteMessage(List<long> commentHistoryIdList) {
		var request = ApiClient.Instance.MakeRequest<NetworkModel.ResMessageDelete>(
			new ListParam<long>("messageHistoryId", commentHistoryIdList)
		);
		request.OnSuccess += _ => {
			// Builds a new message list that leaves out whatever is selected in the list view when
			// the response arrives, and stores it back into the field.
			messageDataList = messageDataList.Except(
				listManager.GetSelectedData()
			).ToList();

			listManager.UpdateData((int) Type.Message, messageDataList);

			onDeleteComplete(Type.Message);
		};

		StartCoroutine(request.Connect());
	}

	/// <summary>
	/// After the OK popup closes, switchTab reapplies the callbacks and shows the tab the deletion
	/// came from.
	/// </summary>
	private void onDeleteComplete(Type type) {
		SimplePopup.OkMessageWindow(
			MessageID.CommentDeleted,
			() => switchTab(type)
		);
	}
}
