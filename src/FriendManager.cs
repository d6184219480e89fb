/*
 * Runs the friend screen. On start it reads the scene load parameter and fetches one of three
 * lists from the server: the friend list, sent requests or incoming notices. It then builds tabs,
 * command button groups and the list through queued initTask steps before calling startTask. Each
 * tab is tied to one list, and tapping a tab refetches that list, reloads FriendListManager,
 * switches to the matching button group and refreshes the friend count label. Which command
 * buttons are enabled follows the list's selection state. Request actions go through
 * FriendRequestManager and messages through FriendMessageManager, and each finished request action
 * refetches the affected list.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using Donuts;
using Donuts.Common;
using Donuts.Network;

public class FriendManager : SubSceneBase
{
	[SerializeField]
	private GameObject backCanvas;
	[SerializeField]
	private ButtonGroupManager buttonGroupManager;
	[SerializeField]
	private FriendListManager friendListManager;
	[SerializeField]
	private TabManager tabManager;
	[SerializeField]
	private FriendMessageManager messageManager;
	[SerializeField]
	private FriendRequestManager requestManager;

	/// <summary>
	/// Maps each list type to the tab that shows it; OtherPlayer shares the first tab with
	/// FriendTop. It is filled inside the first initTask step and cleared in OnDestroy.
	/// </summary>
	private Dictionary<FriendListType, TabLocation> typeTab = new Dictionary<FriendListType, TabLocation>();
	/// <summary>
	/// Set only when a tab refresh succeeds, so a failed refresh reports its error on the tab that
	/// was current before the tap.
	/// </summary>
	private TabLocation currentTabLocation;
	/// <summary>
	/// Captured when their button groups are built. In other-player mode permit, reject and
	/// requestDismissal stay null, which is why the selection handler skips them there.
	/// </summary>
	private CommandButton message;
	private CommandButton requestDismissal;
	private CommandButton permit;
	private CommandButton reject;
	public CommandButton FriendCheckAll { get; private set; }
	public CommandButton RequestCheckAll { get; private set; }
	public CommandButton NoticeCheckAll { get; private set; }

	/// <summary>
	/// Latest response for each list. makeFirstList reads the one matching the starting type, so
	/// the OnSuccess handlers store it before calling initialize.
	/// </summary>
	private NetworkModel.ResFriend resFriendList;
	private NetworkModel.ResFriendRequestList resRequest;
	private NetworkModel.ResFriendNotice resNotice;

	private FriendLoadParameter loadParam;

	protected override Title title { get { return Title.FriendTop; } }
	/// <summary>
	/// Sub-id 1 only when viewing another player's list. Otherwise it is 0, including when no load
	/// parameter was given.
	/// </summary>
	protected override int titleSubId { get { return loadParam != null ? (loadParam.ListType == FriendListType.OtherPlayer ? 1 : 0) : 0; } }

	private void Start()
	{
		// The `as` cast gives null when no parameter or a different parameter type was passed, and
		// then the player's own friend list is loaded.
		loadParam = SingletonMonoBehaviour<SceneManager>.Instance.LoadParameter as FriendLoadParameter;
		if(loadParam != null)
		{
			if(loadParam.ListType == FriendListType.RequestSituation)
			{
				Request<NetworkModel.ResFriendRequestList> request = makeSceneRequest<NetworkModel.ResFriendRequestList>();
				request.OnSuccess += (res) =>
				{
					resRequest = res;
					initialize(loadParam.ListType, resRequest);
				};
				StartCoroutine(request.Connect());
			}
			else if(loadParam.ListType == FriendListType.Notice)
			{
				Request<NetworkModel.ResFriendNotice> request = makeSceneRequest<NetworkModel.ResFriendNotice>();
				request.OnSuccess += (res) =>
				{
					resNotice = res;
					initialize(loadParam.ListType, resNotice);
				};
				StartCoroutine(request.Connect());
			}
			else if(loadParam.ListType == FriendListType.Search)
			{
				// Search does not build this screen; it hands straight over to the FriendSearch
				// sub-scene.
				SingletonMonoBehaviour<SceneManager>.Instance.LoadSubScene(SubScene.FriendSearch, null, false, false);
			}
			else defaultConnection();
		}
		else defaultConnection();
	}

	/// <summary>
	/// Fetches a ResFriend list. With a load parameter, the request carries its UserId and the type
	/// comes from it, e.g. OtherPlayer with another player's id. Without one, it is the plain
	/// FriendTop request.
	/// </summary>
	private void defaultConnection()
	{
		FriendListType type = FriendListType.FriendTop;
		Request<NetworkModel.ResFriend> request;
		if(loadParam != null)
		{
			request = makeSceneRequest<NetworkModel.ResFriend>(
				new StringParam<long>("userId", loadParam.UserId));
			type = loadParam.ListType;
		}
		else request = makeSceneRequest<NetworkModel.ResFriend>();
		request.OnSuccess += (res) =>
		{
			resFriendList = res;
			initialize(type, resFriendList);
		};
		StartCoroutine(request.Connect());
	}

	/// <summary>
	/// Queues the screen build on initTask in this order: button groups, tab wiring, tab label
	/// sprites, then the list. The list step calls Next only from the MakeList callback, so the
	/// queue waits for the list to exist.
	/// </summary>
	private void initialize(FriendListType type, NetworkModel.ResFriendBase res)
	{
		tabManager.SetUp(initTask);
		// Other-player mode gets only the check-all and message buttons. Every other type gets all
		// three button groups.
		if(type == FriendListType.OtherPlayer) setCommandButtonForOtherPlayer((NetworkModel.ResFriend)res);
		else setCommandButtons();

		initTask.Enqueue(() =>
		{
			typeTab.Add(FriendListType.FriendTop, TabLocation.First);
			typeTab.Add(FriendListType.RequestSituation, TabLocation.Second);
			typeTab.Add(FriendListType.Notice, TabLocation.Third);
			typeTab.Add(FriendListType.OtherPlayer, TabLocation.First);

			// Selects the starting tab and switches to the button group with the same numeric
			// value. The order in which setCommandButtons adds its groups therefore has to match
			// First, Second, Third.
			tabManager[typeTab[type]].Select();
			buttonGroupManager.SwitchGroup((int)typeTab[type]);
			updateSceneDatas(type, res);
			// Tapping a tab refetches its list. In other-player mode only the first tab gets a
			// handler.
			tabManager[TabLocation.First].AddDelegate(() =>
			{
				friendConnection();
			});
			if(type != FriendListType.OtherPlayer)
			{
				tabManager[TabLocation.Second].AddDelegate(() =>
				{
					requestSituationConnection();
				});
				tabManager[TabLocation.Third].AddDelegate(() =>
				{
					noticeConnection();
				});
			}
			initTask.Next();
		});
		initTask.EnqueueLoadSprite(SpriteID.TabLabelFriend, (s) => tabManager[TabLocation.First].SetLabel(s));
		if(type != FriendListType.OtherPlayer)
		{
			initTask.EnqueueLoadSprite(SpriteID.TabLabelRequestStatus, (s) => tabManager[TabLocation.Second].SetLabel(s));
			initTask.EnqueueLoadSprite(SpriteID.TabLabelFriendNotice, (s) => tabManager[TabLocation.Third].SetLabel(s));
		}
		initTask.Enqueue(() =>
		{
			makeFirstList(type, () =>
			{
				// With any row selected, the check-all buttons become uncheck-all and the action
				// buttons are enabled. With none selected, both revert.
				friendListManager.OnSelectChange += (isSelected) =>
				{
					var selectType = isSelected ? CommandButton.Type.UncheckAll : CommandButton.Type.CheckAll;
					if(type != FriendListType.OtherPlayer)
					{
						permit.IsEnabled = isSelected;
						reject.IsEnabled = isSelected;
						requestDismissal.IsEnabled = isSelected;
						RequestCheckAll.ChangeType(Title.FriendTop, selectType);
						NoticeCheckAll.ChangeType(Title.FriendTop, selectType);
					}
					message.IsEnabled = isSelected;
					FriendCheckAll.ChangeType(Title.FriendTop, selectType);
				};
				initTask.Next();
			});
		});
		startTask();
	}

	/// <summary>
	/// Builds the list from the stored response that matches the type; FriendTop and OtherPlayer
	/// both read resFriendList. A type outside these four builds nothing and never calls callback.
	/// </summary>
	private void makeFirstList(FriendListType type, System.Action callback)
	{
		switch(type)
		{
			case FriendListType.FriendTop:
			case FriendListType.OtherPlayer:
				friendListManager.MakeList(resFriendList.friendList.Select(p => new FriendListData(p, type)).ToList() , type, callback);
				break;
			case FriendListType.RequestSituation:
				friendListManager.MakeList(resRequest.requestList.Select(p => new FriendListData(p, type)).ToList() , type, callback);
				break;
			case FriendListType.Notice:
				friendListManager.MakeList(resNotice.noticeList.Select(p => new FriendListData(p, type)).ToList() , type, callback);
				break;
		}
	}

	/// <summary>
	/// Adds three groups in tab order: the list group (check all, message, comment log, search),
	/// the sent-request group (check all, withdraw) and the notice group (check all, permit,
	/// reject). Action buttons start disabled until a row is selected.
	/// </summary>
	private void setCommandButtons()
	{
		// 一覧系
		buttonGroupManager.AddButtonGroup(initTask,
		(button) =>
		{
			FriendCheckAll = button;
			// The friend check-all is capped at the player's own maximum friend count.
			setCheckAllButtonLabel(FriendCheckAll, (int)SingletonBase<Player>.Instance.UserStatus.maxFriendNum);
		},
		(button) =>
		{
			message = button;
			button.SetMessage(getSelectedUserIds, messageManager, friendListManager.RemoveCheckAll);
		},
		(button) =>
		{
			button.ChangeType(Title.FriendTop, CommandButton.Type.CommentLog);
			button.LoadOnTap(SubScene.CommentLog, (ISceneLoadParameter)null);
		},
		(button) =>
		{
			button.ChangeType(Title.FriendTop, CommandButton.Type.FriendSearch);
			button.LoadOnTap(SubScene.FriendSearch, (ISceneLoadParameter)null);
		});
		buttonGroupManager.AddButtonGroup(initTask,
		(button) =>
		{
			RequestCheckAll = button;
			// No cap is passed, so the request and notice check-all buttons use int.MaxValue.
			setCheckAllButtonLabel(RequestCheckAll);
		},
		(button) =>
		{
			requestDismissal = button;
			requestDismissal.Disable();
			requestDismissal.ChangeType(Title.FriendTop, CommandButton.Type.WithdrawRequest);
			requestDismissal.ButtonTapped += () =>
			{
				// Sends the selected rows' FriendRequestId values rather than user ids, and
				// refetches the request tab from the result callback.
				var selectedData = friendListManager.GetSelectedData().Select(c => c.FriendRequestId).ToList();
				requestManager.CancelRequestCorrespond(selectedData, (_) => requestSituationConnection());
			};
		});
		buttonGroupManager.AddButtonGroup(initTask,
		(button) =>
		{
			NoticeCheckAll = button;
			setCheckAllButtonLabel(NoticeCheckAll);
		},
		(button) =>
		{
			permit = button;
			permit.Disable();
			permit.ChangeType(Title.FriendTop, CommandButton.Type.PermitRequest);
			permit.ButtonTapped += () =>
			{
				var selectedData = friendListManager.GetSelectedData().Select(c => c.FriendRequestId).ToList();
				// After permitting or rejecting, the notice tab is refetched to show the new
				// state.
				requestManager.PermitRequestCorrespond(selectedData, (_) => noticeConnection());
			};
		},
		(button) =>
		{
			reject = button;
			reject.Disable();
			reject.ChangeType(Title.FriendTop, CommandButton.Type.RejectRequest);
			reject.ButtonTapped += () =>
			{
				var selectedData = friendListManager.GetSelectedData().Select(c => c.FriendRequestId).ToList();
				requestManager.RefusalRequestCorrespond(selectedData, (_) => noticeConnection());
			};
		});
	}

	/// <summary>
	/// Other-player variant with a single group. Its check-all is capped by maxFriendNum from the
	/// response rather than the player's status.
	/// </summary>
	private void setCommandButtonForOtherPlayer(NetworkModel.ResFriend res)
	{
		buttonGroupManager.AddButtonGroup(initTask,
			(button) =>
			{
				FriendCheckAll = button;
				setCheckAllButtonLabel(FriendCheckAll, (int)res.maxFriendNum);
			},
			(button) =>
			{
				message = button;
				button.SetMessage(getSelectedUserIds, messageManager, friendListManager.RemoveCheckAll);
			});
	}

	/// <summary>
	/// Refetches the own friend list. On success it reloads the list, switches to group First and
	/// updates the count label, and only then records First as current. On error, the tab that was
	/// current shows the connection error.
	/// </summary>
	private void friendConnection()
	{
		var request = SingletonBase<ApiClient>.Instance.MakeRequest<NetworkModel.ResFriend>();
		request.OnSuccess += (res) =>
		{
			resFriendList = res;
			friendListManager.Reload(FriendListType.FriendTop, resFriendList.friendList.Select(p => new FriendListData(p, FriendListType.FriendTop)).ToList());
			buttonGroupManager.SwitchGroup((int)TabLocation.First);
			updateSceneDatas(FriendListType.FriendTop, resFriendList);
			currentTabLocation = TabLocation.First;
		};
		request.OnError += (_) => tabManager[currentTabLocation].OnConnectionError();
		StartCoroutine(request.Connect());
	}

	/// <summary>
	/// Same flow as friendConnection, for the sent-request list and group Second.
	/// </summary>
	private void requestSituationConnection()
	{
		var request = SingletonBase<ApiClient>.Instance.MakeRequest<NetworkModel.ResFriendRequestList>();
		request.OnSuccess += (res) =>
		{
			resRequest = res;
			friendListManager.Reload(FriendListType.RequestSituation, resRequest.requestList.Select(p => new FriendListData(p, FriendListType.RequestSituation)).ToList());
			buttonGroupManager.SwitchGroup((int)TabLocation.Second);
			updateSceneDatas(FriendListType.RequestSituation, resRequest);
			currentTabLocation = TabLocation.Second;
		};
		request.OnError += (_) => tabManager[currentTabLocation].OnConnectionError();
		StartCoroutine(request.Connect());
	}

	/// <summary>
	/// Same flow, for the notice list and group Third.
	/// </summary>
	private void noticeConnection()
	{
		var request = SingletonBase<ApiClient>.Instance.MakeRequest<NetworkModel.ResFriendNotice>();
		request.OnSuccess += (res) =>
		{
			resNotice = res;
			friendListManager.Reload(FriendListType.Notice, resNotice.noticeList.Select(p => new FriendListData(p, FriendListType.Notice)).ToList());
			buttonGroupManager.SwitchGroup((int)TabLocation.Third);
			updateSceneDatas(FriendListType.Notice, resNotice);
			currentTabLocation = TabLocation.Third;
		};
		request.OnError += (_) => tabManager[currentTabLocation].OnConnectionError();
		StartCoroutine(request.Connect());
	}

	/// <summary>
	/// Makes a toggling check-all: if anything is selected, a tap clears the selection; otherwise
	/// it checks up to maxCount rows.
	/// </summary>
	private void setCheckAllButtonLabel(CommandButton button, int maxCount = int.MaxValue)
	{
		button.ChangeType(Title.FriendTop, CommandButton.Type.CheckAll);
		button.ChangeColor(CommandButton.Color.Blue);
		button.ButtonTapped += () =>
		{
			if(friendListManager.IsSelected()) friendListManager.RemoveCheckAll();
			else friendListManager.CheckAll(maxCount);
		};
	}

	private List<long> getSelectedUserIds()
	{
		// Passed to the message buttons, which call it to get the user ids of the selected rows.
		return friendListManager.GetSelectedData().Select(c => c.Data.userId).ToList();
	}

	private void setNoticeIcon(TabLocation tab, bool isNotice)
	{
		if(isNotice) tabManager[tab].ShowIcon();
		else tabManager[tab].HideIcon();
	}

	/// <summary>
	/// Shows or hides the third tab's icon from friendNotice and writes friendNum/max on the first
	/// tab. Max comes from the response for FriendTop and OtherPlayer, and from the player's status
	/// otherwise; e.g. friendNum 12 and maxFriendNum 50 show 12/50.
	/// </summary>
	private void updateSceneDatas(FriendListType type, NetworkModel.ResFriendBase res)
	{
		setNoticeIcon(TabLocation.Third, res.friendNotice);
		int maxFriendNum = (int)SingletonBase<Player>.Instance.UserStatus.maxFriendNum;
		if(type == FriendListType.OtherPlayer || type == FriendListType.FriendTop)
		{
			var resFriend = res as NetworkModel.ResFriend;
			maxFriendNum = (int)resFriend.maxFriendNum;
		}

		tabManager[TabLocation.First].SetText(res.friendNum + "/" + maxFriendNum);
	}

	private void OnDestroy()
	{
		// Empties the tab map built in initialize.
		typeTab.Clear();
	}
}
