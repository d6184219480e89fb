/*
 * Sends friend-request actions to the server and reports each result in an OK popup. The response
 * is passed to the optional callback only after OK is tapped. Sending and cancelling go straight
 * to the server, while rejecting and permitting first ask for confirmation and send only on Yes.
 * Cancel, reject and permit take FriendRequestId values; sending a request takes user ids.
 */
using System.Collections.Generic;
using UnityEngine;
using Donuts.Common;
using Donuts.Network;
using Donuts;

public class FriendRequestManager : MonoBehaviour
{
	protected List<long> userIds = new List<long>();
	protected MessageID requestedMessage;
 
	// 友達申請をする処理
	public void FriendRequestCorrespond(List<long> userIds, System.Action<NetworkModel.ResFriendRequest> callback = null, MessageID requestMessage = MessageID.FriendSearchRequestResult)
	{
		// Keeps the target ids on the instance; the request itself is built from the list passed
		// in.
		this.userIds = userIds;
		Request<NetworkModel.ResFriendRequest> request =
			SingletonBase<ApiClient>.Instance.MakeRequest<NetworkModel.ResFriendRequest>(new ListParam<long>("userId", userIds));

		request.OnSuccess += (NetworkModel.ResFriendRequest res) =>
		{
			SimplePopup.OkMessageWindow(requestMessage, () =>
			{
				if(callback != null) callback(res);
			});
		};
		StartCoroutine(request.Connect());
	}

	public void CancelRequestCorrespond(List<long> requestIds, System.Action<NetworkModel.ResRequestCancel> callback = null, string cancelMessage = null)
	{
		// A null message falls back to the stock cancel text; rejectMessage below works the same
		// way.
		if(cancelMessage == null)cancelMessage = MessageManager.GetMessage(MessageID.FriendRequestCanceled);
		long[] friendRequestId = requestIds.ToArray();
		Request<NetworkModel.ResRequestCancel> request =
			SingletonBase<ApiClient>.Instance.MakeRequest<NetworkModel.ResRequestCancel>(new ListParam<long>("friendRequestId", friendRequestId));

		request.OnSuccess += (NetworkModel.ResRequestCancel res) =>
		{
			SimplePopup.OkMessageWindow(cancelMessage, () =>
			{
				if(callback != null) callback(res);
			});
		};
		StartCoroutine(request.Connect());
	}

	public void RefusalRequestCorrespond(List<long> requestIds, System.Action<NetworkModel.ResRequestRefusal> callback = null, string rejectMessage = null)
	{
		if(rejectMessage == null) rejectMessage = MessageManager.GetMessage(MessageID.FriendRequestRejected);
		BasePopUp<SimplePopup>.CreateInstance((popup) =>
		{
			popup.AddTitle(null);
			popup.AddTopInformation(MessageID.FriendRejectRequest);

			// The request is built and sent only inside the Yes handler; No is given a null
			// handler.
			popup.AddButton(CanvasButton.Type.Yes, () =>
			{
				long[] friendRequestId = requestIds.ToArray();
				Request<NetworkModel.ResRequestRefusal> request =
					SingletonBase<ApiClient>.Instance.MakeRequest<NetworkModel.ResRequestRefusal>(new ListParam<long>("friendRequestId", friendRequestId));

				request.OnSuccess += (NetworkModel.ResRequestRefusal res) =>
				{
					SimplePopup.OkMessageWindow(rejectMessage, () =>
					{
						if(callback != null) callback(res);
					});
				};
				StartCoroutine(request.Connect());
			}
			,CanvasButton.Type.No, null, false, false);
		},PopUpAlphaType.Light);
	}

	public void PermitRequestCorrespond(List<long> requestIds, System.Action<NetworkModel.ResRequestConsent> callback = null)
	{
		BasePopUp<SimplePopup>.CreateInstance((popup) =>
		{
			popup.AddTitle(null);
			popup.AddTopInformation(MessageID.FriendPermitRequest);

			popup.AddButton(CanvasButton.Type.Yes, () =>
			{
				// The ids are copied when Yes is tapped, not when the popup opens.
				long[] friendRequestId = requestIds.ToArray();
				Request<NetworkModel.ResRequestConsent> request =
					SingletonBase<ApiClient>.Instance.MakeRequest<NetworkModel.ResRequestConsent>(new ListParam<long>("friendRequestId", friendRequestId));

				request.OnSuccess += (NetworkModel.ResRequestConsent res) =>
				{
					SimplePopup.OkMessageWindow(MessageID.FriendRequestPermitted, () =>
					{
						if(callback != null) callback(res);
					});
				};
				StartCoroutine(request.Connect());
			}
			,CanvasButton.Type.No, null, false, false);
		},PopUpAlphaType.Light);
	}
 }
