/*
 * Lays out a label, an optional coin icon and a before → after value pair in one row. Each Type
 * maps to a fixed label, label offset and value-frame width. SetData formats the numbers, then
 * places each block left to right by adding offsets to a running x, so every block sits relative
 * to the one before it.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 購入/消費前後の差分表示部分を扱うクラス
/// ・PopupPartBeforeAfter.prefab アイテム購入ConfirmのBefo→Afterとか
/// </summary>
public class PopupPartBeforeAfter : MonoBehaviour
{
    /// <summary>何の部分か</summary>
    public enum Type
    {
        Coin,
        Ticket,
        EventTicket,
        FriendPoint,
        Gold,
        Num,
        SP,
        CP,
    }

    /// <summary>
    /// Per-type layout: label text, the label's x offset, and the width of both the before and
    /// after frames.
    /// </summary>
    private struct Config
    {
        public string Label;
        public float LabelPos;
        public float FrameSize;

        public Config(string label, float labelPos, float frameSize)
        {
            Label = label;
            LabelPos = labelPos;
            FrameSize = frameSize;
        }
    }

    /// <summary>
    /// Gap added before each value frame.
    /// </summary>
    private const int Margin = 3;

    [SerializeField]
    private Text label;
    [SerializeField]
    private RectTransform coin;
    [SerializeField]
    private RectTransform before;
    [SerializeField]
    private RectTransform arrow;
    [SerializeField]
    private RectTransform after;

    /// <summary>
    /// Running x position that setPosition adds to; it starts at 0 and keeps its value between
    /// calls.
    /// </summary>
    private float x;

    /// <summary>
    /// パラメータを取得して返す
    /// </summary>
    /// <param name="type">部分</param>
    /// <returns>パラメータ</returns>
    Config getConfig(Type type)
    {
        switch (type)
        {
            case Type.Coin : return new Config("所持"              , -181, 176);
            case Type.Ticket : return new Config("所持チケット"        , -033, 090);
            case Type.EventTicket : return new Config("所持スペシャル補助チケット", 072, 069);
            case Type.FriendPoint : return new Config("所持フレンドP"       , -093, 160);
            case Type.Gold : return new Config("所持G"             , -161, 180);
            case Type.Num : return new Config("所持数"             , -161, 180);
            case Type.SP: return new Config("SP"               , -117, 123);
            case Type.CP:  return new Config("CP"               , -117, 123);
        }

        // A type outside the switch yields a zero config: null label, zero offset and zero-width
        // frames.
        return default(Config);
    }

    /// <summary>
    /// データを元に描画
    /// </summary>
    /// <param name="type">スキンのタイプ</param>
    /// <param name="beforeNum">前の値(数値)</param>
    /// <param name="afterNum">後の値(数値 負なら赤くする)</param>
    public void SetData(Type type, long beforeNum, long afterNum)
    {
        // "#,0" adds group separators, e.g. 12345 → 12,345; a negative after value, such as a cost
        // above what is held, is turned red.
        string convertedAfter = afterNum.ToString("#,0");
        SetData(type, beforeNum.ToString("#,0"), afterNum >= 0 ? convertedAfter :convertedAfter.ToRed());
    }

    /// <summary>
    /// データを元に描画
    /// </summary>
    /// <param name="type">スキンのタイプ</param>
    /// <param name="beforeStr">前の値(文字列)</param>
    /// <param name="afterStr">後の値(文字列 赤くすることもできる)</param>
    public void SetData(Type type, string beforeStr, string afterStr)
    {
        Config config = getConfig(type);

        label.text = config.Label;
        // For Num from x = 0: label at -161, before at -161 + 3 + 180 = 22, arrow at 22 plus the
        // arrow's width, after a further 183 on.
        setPosition(label.GetComponent<RectTransform>(), config.LabelPos);

        // 購入の場合のみコインを表示
        if (Type.Coin == type)
        {
            coin.gameObject.SetActive(true);
            // Only the Coin type shows the coin icon and shifts the row by the coin's width.
            setPosition(coin , coin.sizeDelta.x);
        }

        setPosition(before, Margin + config.FrameSize);
        // Before and after share the type's frame width, so both values get the same space.
        before.SetSizeDeltaX(config.FrameSize);
        before.GetComponentInChildren<Text>().text = beforeStr;

        setPosition(arrow, arrow.sizeDelta.x);

        setPosition(after, Margin + config.FrameSize);
        after.SetSizeDeltaX(config.FrameSize);
        after.GetComponentInChildren<Text>().text = afterStr;
    }

    /// <summary>
    /// 座標固定の塊を描画するのに使用する
    /// </summary>
    /// <param name="target">対象の塊</param>
    /// <param name="addX">足す数</param>
    void setPosition(RectTransform target, float addX)
    {
        // Adds to the running x before placing, so each offset is the distance from the previous
        // block's anchor.
        x += addX;
        target.anchoredPosition = new Vector2(x, 0f);
    }
}
