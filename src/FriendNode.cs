using System;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

using Donuts;

/// <summary>
/// ListManager controller for FriendNode.uGUI.
/// </summary>
public class FriendNode : ListNodeBase<FriendListData, FriendListManager, FriendScrollList>
{
    /// <summary>
    /// Icon to show on the right side of the node.
    /// </summary>
    [SerializeField]
    RawImage idolImae = null;

    /// <summary>
    /// Text displaying the user name.
    /// </summary>
    [SerializeField]
    Text userName = null;

    /// <summary>
    /// Text to display level.
    /// </summary>
    [SerializeField]
    Text level = null;

    /// <summary>
    /// Text displaying the number of friends.
    /// </summary>
    [SerializeField]
    Text curFriendNum = null;

    /// <summary>
    /// Number of friends, text to display upper limit.
    /// </summary>
    [SerializeField]
    Text maxFriendNum = null;

    /// <summary>
    /// Text to display number of victories.
    /// </summary>
    [SerializeField]
    Text win = null;

    /// <summary>
    /// Lose count display text.
    /// </summary>
    [SerializeField]
    Text lose = null;

    /// <summary>
    /// Text to display login status details.
    /// </summary>
    [SerializeField]
    Text loginDetail = null;

    /// <summary>
    /// Image displaying check.
    /// </summary>
    [SerializeField]
    RawImage checkImage = null;

    /// <summary>
    /// Transition destination button.
    /// </summary>
    [SerializeField]
    CanvasButton button = null;
    
    /// <summary>
    /// Image of relationship like waiting.
    /// </summary>
    [SerializeField]
    Image relationMark = null;

    /// <summary>
    /// new hides the base Start; the base version is not called here.
    /// </summary>
    new protected void Start()
    {
        IsSelectable = true;

        button.SetType(CanvasButton.Type.Detail, null);
        button.ButtonTapped += () =>
        {
            // Reads the data when tapped, so the button follows whichever entry the recycled node
            // shows at that moment.
            OtherPlayersInfoLoadParameter param = new OtherPlayersInfoLoadParameter(Data.Data.userId);
            SceneManager.Instance.LoadSubScene(SubScene.OtherPlayersInfo, param);
        };

        UpdateData();
    }

    public override void ChangeData(int dataId, IListData iData)
    {
        Data = (FriendListData)iData;
        var data = Data;
        ResourceManager.Instance.LoadTexture(Data.Master.GetCardFaceFileName(), (tex) => { if (ReferenceEquals(Data, data)) idolImae.texture = tex; });

        var friend = Data.Data;
        userName.text = friend.userName;
        level.text = friend.level.ToString();
        curFriendNum.text = friend.friendNum.ToString();
        maxFriendNum.text = friend.maxFriendNum.ToString();
        win.text = MessageManager.GetMessage(MessageID.PlayerInfoWin, friend.winNum);
        lose.text = MessageManager.GetMessage(MessageID.PlayerInfoLose, friend.loseNum);
        loginDetail.text = friend.loginSituation;

        base.ChangeData(dataId, iData);
    }

    /// <summary>
    /// Update Data.
    /// </summary>
    public override void UpdateData()
    {
        base.UpdateData();

        if (Data != null)
        {
            checkImage.enabled = Data.IsSelected;

            // The player can not select himself.
            IsSelectable = (Data.Data.userId != Player.Instance.UserStatus.userId);
            Data.IsSelectable = IsSelectable;

            // Relation marks apply only to search results; this may override the self check above.
            if (Data.type == FriendListType.Search)
            {
                setSituationMark();
            }
        }
    }

    /// <summary>
    /// Set the relationship mark.
    /// </summary>
    private void setSituationMark()
    {
        RelationType type = Data.RelationType;
        Sprite mark = null;

        // The mark is shown unless the relation is neither receiving nor requesting.
        relationMark.enabled = true;
        if (type == RelationType.Receiving)
        {
            IsSelectable = false;
            // The sprite is assigned below from the local variable, so this works only if the load
            // callback runs synchronously; otherwise a null sprite is set.
            ResourceManager.Instance.LoadSprite(SpriteID.FriendNoticeMark, (sprite) => { mark = sprite; });
        }
        else if (type == RelationType.Requesting)
        {
            IsSelectable = false;
            ResourceManager.Instance.LoadSprite(SpriteID.FriendRequestMark, (sprite) => { mark = sprite; });
        }
        else
        {
            IsSelectable = true;
            relationMark.enabled = false;
        }
        Data.IsSelectable = IsSelectable;

        relationMark.sprite = mark;
        relationMark.SetNativeSize();
    }
}
