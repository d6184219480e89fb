/*
 * Fills a shop purchase confirmation with item name, sale count and coins before and after paying
 * the price. It then loads the item image and calls onFinish only after the texture is set.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// アイテム購入の確認パネル
/// </summary>
public class PopupShopPurchaseConfirm : MonoBehaviour
{
    // アイテムの画像
    [SerializeField]
    private RawImage itemImage;
    // アイテムの名前を表示
    [SerializeField]
    private Text itemName;
    // 購入数の描画
    [SerializeField]
    private Text purchaseNumber;
    // コインBEFOREAFTERパートの使用
    [SerializeField]
    private PopupPartBeforeAfter coinBeforeAfter;

    /// <summary>
    /// 確認パネルの初期設定
    /// </summary>
    /// <param name="item">選択したアイテム</param>
    /// <param name="coin">現在の所持コイン</param>
    /// <param name="onFinish">完了時の処理</param>
    public void SetData(ShopItemDetailMaster item, long coin, System.Action onFinish)
    {
        // アイテムの名前
        itemName.text = item.SaleItemName;

        // 購入数
        purchaseNumber.text = item.SaleNum.ToString();

        // 使用前後のアイテム
        coinBeforeAfter.SetData(PopupPartBeforeAfter.Type.Coin, coin, coin - item.Price);

        // 画像の読み込み
        ResourceManager.Instance.LoadTexture(ItemMaster.GetFileName(item.ShopItemId), t => {
            // onFinish waits for the texture callback; a price above the held coins gives a
            // negative after value, drawn in red by PopupPartBeforeAfter.
            itemImage.texture = t;
            onFinish.Invoke();
        });
    }
}
