/*
 * Asks whether to send a friend request to a guest. SetData fills the icon, name, level and info
 * text, and wires OK to send the request and Cancel to hide. When the request succeeds, a light
 * simple popup reports the result, and closing it hides this popup as well.
 */
using UnityEngine;
using Donuts.Common;
using Donuts.Network;

public class FriendRequestPopup : BasePopUp<FriendRequestPopup> {
	public void SetData(NetworkModel.Guest guest) {
		// The icon uses the guest's first group leader.
		this.getChild<LiveStageIcon>("Icon").SetData(guest.groupLeaderList[0], ChartType.dummy);
		// "{1,3}" right-aligns the level in three characters, so level 7 shows as "Lv.  7" under
		// the name.
		this.getChild<UnityEngine.UI.Text>("Name").text = string.Format("{0}\nLv.{1,3}", guest.userName, guest.level);
		this.getChild<UnityEngine.UI.Text>("Info").text = MessageManager.GetMessage(MessageID.LiveStageFriendRequest);

		var decideButton = setLiveStageOKButton();
		decideButton.onClick.AddListener(() => request(guest.userId));
		var cancelButton = this.getChild<UnityEngine.UI.Button>("Cancel");
		cancelButton.onClick.AddListener(Hide);
		cancelButton.AddCancelSE();

		if(SingletonBase<TutorialManager>.Instance.InTutorial) {
			// During the tutorial the popup is placed below the adventure layer.
			setUnderAdvOrder();
		}
	}

	private void request(long userId) {
		var request = SingletonBase<ApiClient>.Instance.MakeRequest<NetworkModel.ResFriendRequest>(
			new ListParam<long>("userId", userId)
		);
		request.OnSuccess += res => {
			BasePopUp<SimplePopup>.CreateInstance(popup => {
				popup.AddTopInformation(MessageID.LiveStageFriendRequestResult);
				popup.AddButton(CanvasButton.Type.OK);
				popup.OnClose += Hide;
			}, alphaType:PopUpAlphaType.Light);
		};
		StartCoroutine(request.Connect());
	}
}
