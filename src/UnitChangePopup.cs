/*
 * Builds a popup with the close button turned off whose list manager receives Show and Hide as its
 * actions.
 */
using UnityEngine.EventSystems;
using Jigbox;

public class UnitChangePopup : BasePopUp<UnitChangePopup>
{
    protected override void initialize()
    {
        setCloseButton(false);
        main.GetComponent<UnitSelectListManager>().MakeChangeList(Show, Hide);
    }
}
