/*
 * Shows the spots of one area. Initialization releases the show block, removes the back button and
 * hides the child tweens. ShowList loads a card face texture, builds spot list data from the
 * area's scouts and, once the list is made, starts the tweens and the caller's callback. During a
 * tutorial it also shows a pointer and drops the background button's runtime listeners.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Jigbox;
using Jigbox.Managers;
using Jigbox.View;
using Donuts.Common;

public class SpotListPopup : BasePopUp<SpotListPopup>
{
    readonly Vector2 TutorialArrowPosision = new Vector2(60, 190);

    protected override void initialize()
    {
        releaseShowBlock();
        setBackButton(null);
        this.HideChildTween();
        base.initialize();
    }
    
    public void ShowList(AreaListData areaData, Action callback)
    {
        // The texture for card face id 0 is loaded once and shared by every spot row built from
        // it.
        ResourceManager.Instance.LoadTexture(CardMaster.GetCardFaceFileName(0), tex =>
        {
            var data = areaData.Data.scoutList.Select(spot => new SpotListData(areaData.LoadParam, spot, tex)).ToList();
            main.GetComponentInChildren<SpotListManager>().MakeList(data, () => {
                this.StartChildTween();
                callback();
            });
        });

        // いらないとおもうが念のため
        if (SingletonBase<TutorialManager>.Instance.InTutorial)
        {
            // Removing the background button's listeners keeps its taps from acting while the
            // tutorial pointer is shown.
            TutorialPointerManager.Instance.Show(TutorialArrowPosision);
            backgroundButton.onClick.RemoveAllListeners();
        }
    }
}
