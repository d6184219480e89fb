using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// シングル売却ダイアログの売却後コインと現在のコインを表示する部分を扱うクラス
/// </summary>
public class PopupSingleSellConfirm : MonoBehaviour
{
    /// <summary>売却獲得表示</summary>
    [SerializeField]
    private Text sellPriceText;
    /// <summary>現在所持コインの表示部分</summary>
    [SerializeField]
    private PopupPartBeforeAfter beforeAfter;

    /// <summary>
    /// シングルトン等を取得後、描画処理
    /// </summary>
    /// <param name="sellPrice">売却金額</param>
    /// <param name="playerGold">プレイヤーコイン</param>
    public void SetData(int sellPrice, int playerGold)
    {
        // 売却額を追加
        sellPriceText.text = sellPrice.ToString("#,0");

        // コインの前と後を描画
        beforeAfter.SetData(PopupPartBeforeAfter.Type.Gold, playerGold, Mathf.Min(playerGold + sellPrice, Player.MaxGold));
    }
}
