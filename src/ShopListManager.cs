/*
 * Builds and refreshes the shop list. MakeListForSelectQuantity stores the rows, builds the list,
 * then resizes the scroll view for quantity selection before calling back. UpdateItemList reloads
 * the same stored rows.
 */
using Donuts;
using UnityEngine;
using Donuts.Common;
/// <summary>
/// ショップの一覧のマネージャー
/// </summary>
public class ShopListManager : TabListManagerBase<ShopListData,ShopScrollList>
{
    [SerializeField]
    private StatusBar strBar;

    [SerializeField]
    private ShopSelectQuantityManager shopSelectQuantityManager;
    public void MakeListForSelectQuantity(System.Collections.Generic.List<ShopListData> data, System.Action callback)
    {
        this.listDatas = data;
        this.MakeList(this.listDatas, delegate {
            this.scrollList.SetRectTransForSelectQuantity();
            callback();
        }, 0f, 0f, -1f, -1f, 0);
    }

    public void UpdateItemList()
    {
        this.Reload(this.listDatas, null, true, 0);
        // The coin bar is refreshed only when a quantity-selection manager is assigned.
        if (this.shopSelectQuantityManager != null)
        {
            this.strBar.ChangeValue(StatusItem.Type.PossesedCoin, Player.Instance.UserStatus.coin);
        }
    }
}
