/*
 * Fetches the dormitory's card list from the server, then builds the list with a move-out button.
 * Moving out mirrors moving in: the capacity checked is the owned-card count and limit, and no
 * warning message is set. On success the returned cards join the player's list, and the selected
 * entries are dropped from the displayed list.
 */
using UnityEngine;

using NetworkModel;
using Donuts.Network;
using Donuts.Common;

public class DormitoryManager : IdolListSubSceneBase
{
	protected override Title title
	{
		get { return Title.Dormitory; }
	}
	
	void Start()
	{
		var request = makeSceneRequest<ResDormitoryMain>();
		
		request.OnSuccess += (ResDormitoryMain res) =>
		{
			// Initialization waits for the response; Start itself only starts the request.
			initialize(res.dormitoryCardList, CommandButton.Type.DormitoryOut, onTapDormitoryOut);
		};
		
		StartCoroutine(request.Connect());
	}
	void onTapDormitoryOut()
	{
		var data              = new DormitoryMover<ResDormitoryOutResult>(this);
		data.targetNum        = userStatus.cardNum;
		data.targetMaxNum     = userStatus.maxCardNum;
		data.ConfirmMessage   = MessageID.DormitoryOutConfirm;
		data.WarningMessage   = MessageID.None;
		data.ErrorMessage     = MessageID.DormitoryOutOverError;
		data.OnSuccess        = (ResDormitoryOutResult res) =>
		{
			SingletonBase<Player>.Instance.AddCards(res.userCardList);
			cardList.ListManager.RemoveSelectedDatas();
			
			//リストの要素が0になった場合、Infoを空にしておく
			if(cardList.ListManager.DataCount == 0) cardList.ClearInfo();
		};
		
		data.OnTap();
	}
}
