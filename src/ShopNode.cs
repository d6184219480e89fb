/*
 * Shows one shop row and handles taps on it. ChangeData fills the texts, icon and owned count from
 * the detail entry on quantity rows and from the item entry on other rows, and labels the button
 * by whether the player's coins cover the detail price. Tapping a plain row records the tab to
 * return to and opens quantity selection. Tapping a quantity row either asks to confirm the
 * purchase or, when coins fall short, opens coin purchase. A confirmed purchase sends a request,
 * copies the returned status and items into the player, shows a result popup and refreshes the
 * list.
 */
using System;
using System.Linq;
using Donuts;
using Donuts.Network;
using Donuts.Common;
using Donuts.Model;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// ショップの一覧のテクスチャが持つクラス
/// </summary>
public class ShopNode : ListNodeBase<ShopListData,ShopListManager,ShopScrollList>
{
    /// <summary>
    /// アイテムの名前を表示するテクスチャ
    /// </summary>
    [SerializeField]
    private Text itemName;

    [SerializeField]
    private Text number;
    /// <summary>
    /// 価格を表示するテクスチャ
    /// </summary>
    [SerializeField]
    private Text price;

    /// <summary>
    /// アイテムのイメージのテクスチャ
    /// </summary>
    [SerializeField]
    private RawImage itemImage;

    /// <summary>
    /// アイテムの情報を表示するテクスチャ
    /// </summary>
    [SerializeField]
    private Text info;

    /// <summary>
    /// ボタン
    /// </summary>
    [SerializeField]
    private CanvasButton button;

    private void Start()
    {
        IsSelectable = true;
        // The handler is attached once in Start and reads Data when tapped, so it acts on whatever
        // row the node shows at that moment.
        button.ButtonTapped += delegate
        {
            // This is the same coin-versus-detail-price test ChangeData uses, so a Purchase label
            // leads to the confirm popup and a coin-buy label leads to coin purchase.
            if (Data.IsSelectQuantity)
            {
                if (Player.Instance.UserStatus.coin >= Data.DetailMaster.Price)
                {
                    createPurchasePopup();
                }
                else
                {
                    SceneManager.Instance.LoadSubScene(SubScene.CoinPurchase);
                }
            }
            else
            {
                var location = TabLocation.First;

                // The item's shop category picks the return tab: recovery items go to the first
                // tab, produce items to the second, and every other category to the third.
                switch ((ItemCategory)Data.Master.ShopCategory)
                {
                    case ItemCategory.Recovery:
                        location = TabLocation.First;
                        break;
                    case ItemCategory.ProduceItem:
                        location = TabLocation.Second;
                        break;
                    default:
                        location = TabLocation.Third;
                        break;
                }

                var backParam = new ShopLoadParameter(location);
                SceneManager.Instance.ChangeBackParameter(backParam);

                var loadParam = new ShopSelectQuantityLoadParameter(Data.Master.ShopItemId);
                SceneManager.Instance.LoadSubScene(SubScene.ShopSelectQuantity, loadParam);

                listManager.DeleteList();
            }
        };
        UpdateData();
    }

    /// <summary>
    /// 確認ポップアップを作成する
    /// </summary>
    private void createPurchasePopup()
    {
        BasePopUp<SimplePopup>.CreateInstance((popup) => {
            popup.AddTitle();
            popup.AddTopInformation("アイテムを購入します。よろしいですか？");
            popup.AddShopPurchaseConfirmArea(Data.DetailMaster,Player.Instance.UserStatus.coin);
            popup.AddButton(CanvasButton.Type.Yes,()=>{
                var request = ApiClient.Instance.MakeRequest<NetworkModel.ResShopResult>(
                    new StringParam<long>("saleItemId", Data.DetailMaster.ShopItemDetailId)
                );
                request.OnSuccess += (res) => {
                    // The balance is read before the returned status overwrites it, so the result
                    // popup can show the purchase against the coins held before buying.
                    long oldCoinNum = Player.Instance.UserStatus.coin;

                    Copier.CopyProperty(res.userStatus, Player.Instance.UserStatus);
                    Player.Instance.AddItems(res.userItemList);

                    BasePopUp<SimplePopup>.CreateInstance((purchasedPopup) => {
                        purchasedPopup.AddTopInformation("アイテムを購入しました。");
                        purchasedPopup.AddShopPurchaseConfirmArea(Data.DetailMaster, oldCoinNum);
                        purchasedPopup.AddButton(CanvasButton.Type.OK);
                    }, PopUpAlphaType.Light);
                    // Reloading the rows reruns ChangeData, so owned counts and button labels
                    // follow the new coin and item totals.
                    listManager.UpdateItemList();
                };
                StartCoroutine(request.Connect());
            }, CanvasButton.Type.No);
        },PopUpAlphaType.Light);

    }

    /// <summary>
    /// データを変更する
    /// </summary>
    /// <param name="dataId">データID</param>
    /// <param name="iData">データ</param>
    public override void ChangeData(int dataId, IListData iData)
    {
        Data = (ShopListData)iData;
        var master = Data.Master;
        var detailMaster = Data.DetailMaster;
        // Quantity rows read name, price, description and item from the detail entry, and other
        // rows read them from the item entry.
        var name = Data.IsSelectQuantity ? detailMaster.SaleItemName : master.ShopItemName;
        var price = Data.IsSelectQuantity ? detailMaster.Price : master.Price;
        var description = Data.IsSelectQuantity ? detailMaster.Description : master.Description;
        var itemmaster = Data.IsSelectQuantity ? ItemMaster.GetByPK(detailMaster.ShopItemId) : ItemMaster.GetByPK(master.ItemId);
        if (Data.IsSelectQuantity)
        {
            if (Player.Instance.UserStatus.coin >= Data.DetailMaster.Price)
            {
                button.SetType(CanvasButton.Type.Purchase);
            }
            else
            {
                button.SetType(CanvasButton.Type.SeventhCoinBuy);
            }
        }
        else
        {
            button.SetType(CanvasButton.Type.SelectQuantity);
        }
        // The row is captured so that a texture arriving after the node has been reused for other
        // data is dropped and does not overwrite the newer icon.
        var data = Data;
        ResourceManager.Instance.LoadTexture(itemmaster.GetItemFileName(),t => { if (ReferenceEquals(Data, data)) itemImage.texture = t; });
        itemName.text = name;
        this.price.text = string.Format("{0}コイン",price);
        info.text = description;
        // Owned count is the first matching user item, or 0 when there is none, shown against the
        // item's maximum; for example, 3 owned with a max of 99 reads 3/99.
        NetworkModel.UserItem userItem = Player.Instance.UserItemList.FirstOrDefault(x => x.itemId == itemmaster.ItemId);
        long itemNum = userItem != null ? userItem.itemNum : 0;
        number.text = string.Format("{0}/{1}", itemNum, itemmaster.MaxNum); 
        base.ChangeData(dataId, iData);
    }
}
