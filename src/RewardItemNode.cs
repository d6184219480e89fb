/*
 * Shows one reward in a list node. The icon texture is set through a callback, while the name text
 * and count suffix are set immediately.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewardItemNode : ListNodeBase<RewardItemListData, RewardItemListManager, RewardItemScrollList>
{
    #region SerializeField

    [SerializeField]
    private RawImage itemImage;

    [SerializeField]
    private Text itemDescription;

    #endregion SerializeField

    public override void ChangeData(int dataId, IListData iData)
    {
        this.DataId = dataId;
        this.Data = (RewardItemListData)iData;
        this.IsSelectable = true;
        itemDescription.text = Data.RewardType.GetIconAndName(tex =>
        {
            itemImage.texture = tex;
        }, Data.RewardId);
        // Appends to the name returned above, so a count of 3 gives "<name> ×3".
        itemDescription.text += " ×" + Data.RewardCount;
    }
}
