/*
 * Reacts to the area list. Picking up an area switches the background to its first scout's image.
 * Deciding on an area opens the spot list popup for it, and input stays blocked until the popup
 * reports that its list is built.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Jigbox;
using Jigbox.UI;
using Jigbox.Managers;
using Jigbox.View;
using Donuts.Common;

public class AreaListManager : ListManagerBase<AreaListData, AreaScrollList>
{
    AreaBGAnimation backAnimation;

	public override void OnDecide(AreaListData nodeData)
    {
        InputBlocker.Instance.Block();
        BasePopUp<SpotListPopup>.CreateInstance(popup => {
            popup.ShowImmediately(true);
            popup.ShowList(nodeData, InputBlocker.Instance.Release);

        });
    }

    public override void OnPickup(AreaListData nodeData)
    {
        // The background animation is looked up on the first pickup and reused afterwards.
        if(backAnimation == null) backAnimation = FindObjectOfType<AreaBGAnimation>();
        backAnimation.ChangeBackground(nodeData.FirstScout.Master.SettingMaster.BgImageName);
    }

}
