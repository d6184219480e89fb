/*
 * Shows one opponent row and opens that player's info sub-scene from the row's detail button.
 * ChangeData fills in the texts and loads the profile card face asynchronously.
 */
using Donuts.Common;
using NetworkModel;
using UnityEngine;
using UnityEngine.UI;

public class CollectEnemyNode : ListNodeBase<CollectEnemyListData, CollectEnemyListManager, CollectEnemyScrollList>
{
	[SerializeField]
	private RawImage cardFaceImage;

	[SerializeField]
	private Text name;

	[SerializeField]
	private Text level;

	[SerializeField]
	private Text friend;

	[SerializeField]
	private Text type;

	[SerializeField]
	private Text win;

	[SerializeField]
	private Text lose;

	[SerializeField]
	private CanvasButton button;

	void Start()
	{
		IsSelectable = true;
		button.SetType(CanvasButton.Type.Detail, null);
		// The handler reads Data at tap time, so a reused node acts for its current entry;
		// Callback runs before the scene load.
		button.ButtonTapped += ()=>
		{
			Data.Callback(DataId);
			var param = new OtherPlayersInfoLoadParameter(Data.UserId);
			SingletonMonoBehaviour<SceneManager>.Instance.LoadSubScene(SubScene.OtherPlayersInfo, param);
		};
	}

	public override void ChangeData(int dataId, IListData iData)
	{
		Data = (CollectEnemyListData)iData;
		
		var cardFileName = CardMaster.GetOrDefault(Data.ProfileCardId).GetCardFaceFileName();
		// Keeps the entry so that a texture arriving after the node was rebound to another entry
		// is discarded.
		var data = Data;
		SingletonMonoBehaviour<ResourceManager>.Instance.LoadTexture(cardFileName, s => { if (ReferenceEquals(Data, data)) cardFaceImage.texture = s; });

		name.text = Data.UserName;
		level.text = Data.Level.ToString();
		type.text = CardTypeMaster.GetByPK(Data.UserTypeId).TypeName;
		win.text = MessageManager.GetMessage(MessageID.UserBattleEnemyInfoWin, Data.WinNum);
		lose.text = MessageManager.GetMessage(MessageID.UserBattleEnemyInfoLose, Data.LoseNum);
		// For example, 12 friends out of 30 shows "12/30".
		friend.text = Data.FriendNum + "/" + Data.MaxFriendNum;
		
		base.ChangeData(dataId, iData);
	}
}
