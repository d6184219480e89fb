/*
 * Shows the player's owned cards and moves the selected ones into the dormitory. The tap handler
 * sets up a DormitoryMover with the dormitory count, its limit and the in-dormitory messages. On
 * success it removes the moved cards from the player's list, rebuilds the displayed list and
 * clears the info panel once nothing is left.
 */
using UnityEngine;

using NetworkModel;
using Donuts.Network;
using Donuts.Common;

public class AffiliatedIdolsManager : IdolListSubSceneBase
{
	protected override Title title
	{
		get { return Title.AffiliatedIdols; }
	}
	
	void Start()
	{
		initialize(SingletonBase<Player>.Instance.UserCardList, CommandButton.Type.DormitoryIn, onTapDormitoryIn);
	}
	void onTapDormitoryIn()
	{
		var data              = new DormitoryMover<ResDormitoryInResult>(this);
		// The capacity checked is the dormitory's own count and limit, because cards are moving
		// into it.
		data.targetNum        = userStatus.dormitoryNum;
		data.targetMaxNum     = userStatus.maxDormitoryNum;
		data.ConfirmMessage   = MessageID.DormitoryInConfirm;
		data.WarningMessage   = MessageID.DormitoryInWarning;
		data.ErrorMessage     = MessageID.DormitoryInOverError;
		data.OnSuccess        = (ResDormitoryInResult res) =>
		{
			//リストから削除
			SingletonBase<Player>.Instance.RemoveCards(data.TargetIDs);
			
			//リスト再作成
			cardList.MakeList(SingletonBase<Player>.Instance.UserCardList);
			
			//リストの要素が0になった場合、Infoを空にしておく
			if(cardList.ListManager.DataCount == 0) cardList.ClearInfo();
		};

		data.OnTap();
	}
}
