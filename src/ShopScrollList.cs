/*
 * Shop scroll list whose one method sets the base panel, mask and scroll bar to fixed sizes for
 * the quantity-selection layout. ShopListManager calls it after building a quantity list.
 */
using UnityEngine;
/// <summary>
/// ショップのスクロールリスト
/// </summary>
public class ShopScrollList : ScrollListBase<ShopListData>
{
    [SerializeField]
    private RectTransform baseRectTrans;

    [SerializeField]
    private RectTransform scrollBarRectTrans;

    [SerializeField]
    private RectTransform mask;

    private readonly Vector2 SelectQuantityMask = new Vector2(776f,394f);

    private readonly Vector2 SelectQuantityVec = new Vector2(790f, 395.5f);

    private readonly Vector2 SelectScrollBarRect = new Vector2(14f, 398f);

    public void SetRectTransForSelectQuantity()
    {
        baseRectTrans.sizeDelta = SelectQuantityVec;
        mask.sizeDelta = SelectQuantityMask;
        scrollBarRectTrans.sizeDelta = SelectScrollBarRect;
    }
}
