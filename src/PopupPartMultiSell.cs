/*
 * Shows the idol text and sale amount for a multi-sell, and the gold held before and after the
 * sale, read from the shared Player instance.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// マルチ売却ダイアログのアイドル数とG表示部分を扱うクラス
/// ・PopupPartMultiSell.prefab
/// </summary>

public class PopupPartMultiSell : MonoBehaviour
{
    /// <summary>アイドル数</summary>
    [SerializeField]
    private Text idolText;
    /// <summary>獲得G</summary>
    [SerializeField]
    private Text sellText;
    /// <summary>現在所持G表示部分</summary>
    [SerializeField]
    private PopupPartBeforeAfter gold;

    /// <summary>
    /// シングルトンの取得やらをしてPartを表示
    /// </summary>
    /// <param name="idol">売却アイドル</param>
    /// <param name="sellGold">売却金額</param>
    public void SetData(string idol, int sellGold)
    {
        idolText.text = idol;
        sellText.text = sellGold.ToString("#,0");

        // お金の取得
        int money = (int)Player.Instance.UserStatus.money;
        // The after value is capped at Player.MaxGold: 1,000 held plus 500 shows 1,500 unless that
        // passes the cap.
        gold.SetData(PopupPartBeforeAfter.Type.Gold, money, Mathf.Min(money + sellGold, Player.MaxGold));
    }
}
