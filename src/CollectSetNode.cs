using System.Collections.Generic;
using System.Linq;

using UnityEngine;
using UnityEngine.UI;

using Donuts;

/// <summary>
/// ListManager controller for UserCollectionSetListNode.uGUI.
/// </summary>
public class CollectSetNode : ListNodeBase<CollectSetListData, CollectSetListManager, CollectSetScrollList>
{
    /// <summary>
    /// Frame holding the completion display.
    /// </summary>
    [SerializeField]
    Image compFrame = null;

    /// <summary>
    /// Text displaying the collection set name.
    /// </summary>
    [SerializeField]
    Text setName = null;

    /// <summary>
    /// Text displaying the number of completions.
    /// </summary>
    [SerializeField]
    Text compCount = null;

    /// <summary>
    /// Text displaying owned items against all items.
    /// </summary>
    [SerializeField]
    Text compPercent = null;

    /// <summary>
    /// Owned and total item counts behind the "owned/total" text; both are refreshed only when a
    /// real set is shown.
    /// </summary>
    int maxNum;
    int curNum;

    void Start()
    {
        IsSelectable = true;
    }

    public override void ChangeData(int dataId, IListData iData)
    {
        Data = (CollectSetListData)iData;
        // A set ID of 0 stands for the "no set selected" entry, which has no master data, so the
        // completion frame is hidden and only a message is shown.
        if (Data.CollectionSetId == 0)
        {
            compFrame.gameObject.SetActive(false);
            setName.text = MessageManager.GetMessage(MessageID.UserBattleNoCollectSetSelect);
        }
        else
        {
            compFrame.gameObject.SetActive(true);
            setName.text = Data.CollectionSetMaster.CollectionSetName;
            compCount.text = Data.CollectionSetCompCount.ToString();
            maxNum = Data.CollectionItemMasterList.Count;

            // Count only the items the player owns.
            List<NetworkModel.UserCollectionItem> ownedItems = Data.UserCollectionItems.Where(c => { return c.retentionNum != 0; }).ToList();
            curNum = ownedItems.Count;
            // For example, 7 owned items out of 12 in the set reads "7/12".
            compPercent.text = curNum + "/" + maxNum;
        }

        // The base call runs after the fields are filled, so any refresh it does sees the new
        // data.
        base.ChangeData(dataId, iData);
    }
}
