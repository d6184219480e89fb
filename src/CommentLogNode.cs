using System;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

using Donuts;
using Donuts.Master;

/// <summary>
/// ListManager controller for CommentLogNode.uGUI.
/// </summary>
public class CommentLogNode : ListNodeBase<CommentLogListData, CommentLogListManager, CommentLogScrollList>
{
    /// <summary>
    /// Image displaying check.
    /// </summary>
    [SerializeField]
    RawImage checkMark = null;

    /// <summary>
    /// Face image of the profile card.
    /// </summary>
    [SerializeField]
    RawImage faceImage = null;

    /// <summary>
    /// Text displaying the user name.
    /// </summary>
    [SerializeField]
    Text name = null;

    /// <summary>
    /// Text displaying the comment.
    /// </summary>
    [SerializeField]
    Text text = null;

    /// <summary>
    /// Text displaying the comment date.
    /// </summary>
    [SerializeField]
    Text date = null;

    /// <summary>
    /// Button to the player's details.
    /// </summary>
    [SerializeField]
    CanvasButton detailButton = null;

    /// <summary>
    /// Whether the node can be picked up.
    /// </summary>
    public bool IsPickupable { get; set; }

    /// <summary>
    /// The check mark texture loads asynchronously, so the mark may appear blank until the callback
    /// runs.
    /// </summary>
    void Start()
    {
        ResourceManager.Instance.LoadTexture("checkmark.png", (tex) => { checkMark.texture = tex; });
        detailButton.SetType(CanvasButton.Type.Detail, null);
        detailButton.ButtonTapped += detailButtonCallback;
    }

    public override void OnPointerClick(PointerEventData eventData)
    {
        // A tap that ends a scroll drag is ignored, and only nodes the manager allows to be
        // deleted can be toggled.
        if (!scrollList.ScrollRect.IsDragged && IsSelectable && IsPickupable)
        {
            // The tap sound plays only when the node is not already picked up, while the selection
            // still toggles every time.
            if (!Data.IsPickuped)
            {
                SoundManager.Instance.PlaySE(SE.ButtonTap, false);
            }
            Data.IsSelected = !Data.IsSelected;
            Pickup();
        }
    }

    public override void ChangeData(int dataId, IListData iData)
    {
        Data = (CommentLogListData)iData;
        // GetOrDefault is used so that an unknown profile card ID still yields a face file name.
        string faceFileName = CardMaster.GetOrDefault(Data.ProfileCardId).GetCardFaceFileName();
        var data = Data;
        ResourceManager.Instance.LoadTexture(faceFileName, (tex) => { if (ReferenceEquals(Data, data)) faceImage.texture = tex; });

        name.text = Data.UserName;
        text.text = Data.Text;
        date.text = Data.Date;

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
            // CanPlayerDeleteNode must be assigned on the manager before nodes update, since it is
            // called without a null check.
            bool canDelete = listManager.CanPlayerDeleteNode(Data);
            IsPickupable = canDelete;
            IsSelectable = canDelete;

            // Only messages show the check mark.
            checkMark.gameObject.SetActive(Data.Type == typeof(NetworkModel.Message) && Data.IsSelected);
        }
    }

    /// <summary>
    /// Move to the player's details.
    /// </summary>
    private void detailButtonCallback()
    {
        OtherPlayersInfoLoadParameter param = new OtherPlayersInfoLoadParameter(Data.UserId);
        SceneManager.Instance.LoadSubScene(SubScene.OtherPlayersInfo, param, false, false);
    }
}
