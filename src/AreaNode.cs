/*
 * Fills one area row from its list data with the first scout's area name, the progress percentage
 * and the scout ratio percentage, then passes the data on to the base node.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Jigbox;
using Jigbox.UI;
using Jigbox.View;

public class AreaNode : ListNodeBase<AreaListData, AreaListManager, AreaScrollList>
{
    [SerializeField]
    Text areaName;
    
    [SerializeField]
    Text progress;

    [SerializeField]
    Text scout;

    public override void ChangeData(int dataId, IListData iData)
    {
        Data = (AreaListData)iData;
        IsSelectable = true;
        areaName.text = Data.FirstScout.Master.AreaName;
        progress.text = Data.Data.progress + "%";
        scout.text = Data.Data.scoutRatio + "%";
        // Runs last, after Data and all three labels have been set.
        base.ChangeData(dataId, iData);
    }
}
