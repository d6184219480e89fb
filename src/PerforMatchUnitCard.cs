/*
 * Shows a card's face and type frame on a unit-edit slot, or a placeholder when the slot is
 * emptied.
 */
using Donuts;
using UnityEngine;
using UnityEngine.UI;

public class PerforMatchUnitCard : UnitEditCardBase
{
    [SerializeField]
    private Image image, frame;
    [SerializeField]
    private Sprite noCardSprite;
    [SerializeField]
    private Sprite[] frameSprites;

    protected override void onChangeData()
    {
        ResourceManager.Instance.LoadTexture(Data.Master.GetCardFaceFileName(), tex =>
        {
            image.sprite = tex.ToSprite();
            // frameSprites is indexed by the numeric LiveCardType, so its order must follow that
            // enum; both sprites change together once the texture has loaded.
            frame.sprite = frameSprites[(int)Data.Master.CardTypeMaster.LiveCardType];
        });
    }
    
    protected override void onDisable()
    {
        image.sprite = noCardSprite;
        // Entry 0 serves as the empty-slot frame.
        frame.sprite = frameSprites[0];
    }
}
