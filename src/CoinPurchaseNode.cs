/*
 * Shows one coin product in the purchase list. ChangeData fills the name and price texts, loads
 * the coin icon asynchronously and binds the purchase button so that a tap starts a purchase
 * through the parent CoinPurchaseManager.
 */
using Donuts.Common;
using NetworkModel;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// コイン購入のノード.
/// </summary>
public class CoinPurchaseNode : ListNodeBase<CoinPurchaseListData, CoinPurchaseListManager, CoinPurchaseScrollList> {
    /// <summary>表示名.</summary>
    [SerializeField]
    private Text itemName;

    /// <summary>価格.</summary>
    [SerializeField]
    private Text price;

    /// <summary>表示.</summary>
    [SerializeField]
    private Image itemImage;

    /// <summary>購入ボタン.</summary>
    [SerializeField]
    private CanvasButton purchase;

    /// <summary>
    /// Set on each ChangeData and read when the button is tapped.
    /// </summary>
    public string ProductId;

    public override void ChangeData(int dataId, IListData iData) {
        Data = iData as CoinPurchaseListData;
        var coin = Data.SaleCoin;
        ProductId = Data.SaleCoin.productId;


        this.purchase.SetType(CanvasButton.Type.Purchase);

        this.itemName.text = coin.saleCoinName;
        this.price.text = coin.price.ToString();

        //スプライトの表示
        SingletonMonoBehaviour<ResourceManager>.Instance.LoadSprite(SpriteID.CoinIcon, (sprite) => {
            this.itemImage.sprite = sprite;
        });

        // 購入ボタン
        this.purchase.ClearCallback();
        // The handler reads ProductId when it is tapped, not when it is attached. A reused node
        // therefore buys the product from its latest ChangeData.
        this.purchase.ButtonTapped += () => {
            GetComponentInParent<CoinPurchaseManager>().StartPurchase(this.ProductId);
        };

        base.ChangeData(dataId, iData);
    }
}
