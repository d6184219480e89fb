using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Donuts;
using Donuts.Common;
using Donuts.Network;

/// <summary>
/// Friend search screen: opens on the server's candidates, searches by the player id that the
/// profile shows (userCode), and sends friend requests to the checked players.
/// </summary>
public class FriendSearchManager : SubSceneBase
{
	[SerializeField]
	private ButtonGroupManager buttonGroupManager;
	[SerializeField]
	private FriendListManager friendListManager;
	[SerializeField]
	private FriendRequestManager requestManager;
	[SerializeField]
	private InputFieldEvent searchField;
	[SerializeField]
	private Text placeHolder;
	[SerializeField]
	private CanvasButton searchButton;

	private CommandButton request;
	public CommandButton CheckAll { get; private set; }

	// The code of the last search; null while the list shows the candidates.
	private string searchedCode;

	protected override Title title { get { return Title.FriendTop; } }

	private void Start()
	{
		placeHolder.text = MessageManager.GetMessage(MessageID.FriendSearchPlaceHolder);
		searchField.Initialize(string.Empty);
		searchButton.SetType(CanvasButton.Type.Search);
		searchButton.IsEnabled = false;
		searchField.onValueChanged.AddListener((str) => searchButton.IsEnabled = str.Trim().Length > 0);
		searchButton.ButtonTapped += () => search(searchField.text.Trim());

		Request<NetworkModel.ResFriendSearch> req = makeSceneRequest<NetworkModel.ResFriendSearch>();
		req.OnSuccess += initialize;
		StartCoroutine(req.Connect());
	}

	/// <summary>
	/// The buttons are queued before the list, since an empty list disables CheckAll as soon as it
	/// is built.
	/// </summary>
	private void initialize(NetworkModel.ResFriendSearch res)
	{
		buttonGroupManager.AddButtonGroup(initTask,
		(button) =>
		{
			CheckAll = button;
			CheckAll.ChangeType(Title.FriendTop, CommandButton.Type.CheckAll);
			CheckAll.ChangeColor(CommandButton.Color.Blue);
			CheckAll.ButtonTapped += () =>
			{
				if(friendListManager.IsSelected()) friendListManager.RemoveCheckAll();
				else friendListManager.CheckAll();
			};
		},
		(button) =>
		{
			request = button;
			request.Disable();
			request.ChangeType(Title.FriendTop, CommandButton.Type.FriendRequest);
			request.ButtonTapped += () =>
			{
				var userIds = friendListManager.GetSelectedData().Select(c => c.Data.userId).ToList();
				// The list is fetched again so the new requests show their marks.
				requestManager.FriendRequestCorrespond(userIds, (_) => search(searchedCode));
			};
		});

		initTask.Enqueue(() =>
		{
			friendListManager.MakeList(makeListData(res), FriendListType.Search, () =>
			{
				friendListManager.OnSelectChange += (isSelected) =>
				{
					request.IsEnabled = isSelected;
					CheckAll.ChangeType(Title.FriendTop, isSelected ? CommandButton.Type.UncheckAll : CommandButton.Type.CheckAll);
				};
				initTask.Next();
			});
		});
		startTask();
	}

	/// <summary>
	/// A null code asks for the candidates again.
	/// </summary>
	private void search(string code)
	{
		Request<NetworkModel.ResFriendSearch> req = code == null
			? SingletonBase<ApiClient>.Instance.MakeRequest<NetworkModel.ResFriendSearch>()
			: SingletonBase<ApiClient>.Instance.MakeRequest<NetworkModel.ResFriendSearch>(new StringParam<string>("userCode", code, true));
		req.OnSuccess += (res) =>
		{
			searchedCode = code;
			friendListManager.Reload(FriendListType.Search, makeListData(res));
		};
		StartCoroutine(req.Connect());
	}

	private List<FriendListData> makeListData(NetworkModel.ResFriendSearch res)
	{
		return res.searchList.Select(p => new FriendListData(p, FriendListType.Search)).ToList();
	}
}
