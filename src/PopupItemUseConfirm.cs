/*
 * Fills a confirmation panel for using one stamina or charisma item. It shows the item name, the
 * owned count dropping by one, and the chosen gauge's before and after values. It then loads the
 * item image and calls onFinish only after the texture has been applied.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// アイテム使用の確認パネル
/// </summary>
public class PopupItemUseConfirm : MonoBehaviour
{
    /// <summary>SpGaugeの割合のため</summary>
    const float Percentage = 100f;

    // アイテムの個数
    [SerializeField]
    private PopupPartBeforeAfter itemBeforeAfter;
    // アイテムの画像
    [SerializeField]
    private RawImage itemImage;
    // アイテムの名前を表示
    [SerializeField]
    private Text itemName;
    // ゲージの枠に表示
    [SerializeField]
    private PopupPartBeforeAfter gaugeBeforeAfter;
    // ゲージの中身の画像
    [SerializeField]
    private Image gaugeCover;
    // SPゲージの画像
    [SerializeField]
    private Sprite spGauge;
    // CPゲージの画像
    [SerializeField]
    private Sprite cpGauge;

    // アイテムマスター
    private ItemMaster master;

    /// <summary>
    /// 確認パネルの初期設定
    /// </summary>
    /// <param name="item">選択したアイテム</param>
    /// <param name="itemNum">所持数</param>
    /// <param name="gaugeParam">現在パラメータ</param>
    /// <param name="onFinish">完了時の処理</param>
    public void SetData(ItemMaster item, long itemNum, long gaugeParam, System.Action onFinish)
    {
        // The current value and maximum of SP or CP come from the shared Player instance; the
        // before value shown comes from gaugeParam.
        Player player = Player.Instance;

        master = item;

        // アイテムの名前
        itemName.text = master.ItemName;

        // 使用前後のアイテム
        itemBeforeAfter.SetData(PopupPartBeforeAfter.Type.Num, itemNum, itemNum -1);

        // A stamina (SP) item; every other type is treated as charisma (CP).
        if ((int)ItemEffectType.Stamina == master.EffectType)
        {
            // SPの使用前後
            setGauge(PopupPartBeforeAfter.Type.SP, player.GetCurrentStamina(), gaugeParam, player.UserStatus.maxStamina, spGauge);
        }
        else
        {
            // CPの使用前後
            setGauge(PopupPartBeforeAfter.Type.CP, player.GetCurrentCharisma(), gaugeParam, player.UserStatus.maxCharisma, cpGauge);
        }

        // 画像の読み込み
        ResourceManager.Instance.LoadTexture(master.GetItemFileName(), t => {
            itemImage.texture = t;
            // onFinish waits for the texture callback, so the caller gets the panel with its image
            // in place.
            onFinish.Invoke();
        });
    }

    void setGauge(PopupPartBeforeAfter.Type type, float currentGauge, long before, long max, Sprite gaugeSprite)
    {
        // Recovery is Effect percent of max, capped at max: before 20, max 100, Effect 30 gives
        // 50; Effect 100 would give 120, capped to 100.
        long after = Mathf.Min((int)(before + (max * (master.Effect / Percentage))), (int) max);

        // SP・CPのBEFORE・AFTERの表示
        gaugeBeforeAfter.SetData(type, before + "/" + max, Mathf.Min(after, max) + "/" + max);

        // ゲージの描画
        gaugeCover.sprite = gaugeSprite;
        // The bar's fill uses the player's current value over max, not gaugeParam; 40 of 100 gives
        // scale 0.4.
        gaugeCover.transform.SetLocalScaleX(currentGauge / max);
    }
}
