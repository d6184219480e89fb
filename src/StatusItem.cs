/*
 * One label and value entry in the status bar. Initialize sets the label for the type and a
 * placeholder value, sizes the layout from both texts and stores value2 as a limit. ChangeValue
 * then writes the real value. When value2 is 0 the value is shown alone with group separators.
 * Otherwise it is shown as value1/value2, with value1 wrapped in a blue rich-text colour tag when
 * it is greater than value2.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>ステータスバーのアイテム</summary>
public class StatusItem : MonoBehaviour
{
    // ステータスバーの種類
    public enum Type
    {
        /// <summary>所属アイドル数</summary>
        Members,

        /// <summary>対象アイドル数</summary>
        TargetMembers,

        /// <summary>所持ゴールド</summary>
        PossesedG,

        /// <summary>合計レッスンゴールド</summary>
        TotalLessonG,

        /// <summary>レッスンゴールド</summary>
        LessonG,

        /// <summary>選択アイドル数</summary>
        SelectedIdol,

        /// <summary>プレゼントポケット</summary>
        TotalPresent,

        /// <summary>アイドル寮</summary>
        Dormitory,

        /// <summary>セブンスコイン</summary>
        PossesedCoin,

        /// <summary>合計売却ゴールド</summary>
        TotalSellG,

        /// <summary>収集アイドル済み数</summary>
        CollectedIdol,
    }

    [SerializeField]
    private LayoutElement layout;

    [SerializeField]
    private Text label;

    [SerializeField]
    private Text value;

    /// <summary>
    /// A value of 0 means there is no limit, and ChangeValue shows value1 alone.
    /// </summary>
    private long value2;

    public StatusItem.Type ItemType { get; private set; }

    public void Initialize(StatusItem.Type type, long value2)
    {
        this.ItemType = type;

        // The layout width below is measured from these placeholder strings, so it fits real
        // values that are no wider than them.
        switch (type)
        {
            case StatusItem.Type.Members:
                this.label.text = "所属アイドル:";
                this.value.text = "999/999";
                break;
            case StatusItem.Type.TargetMembers:
                this.label.text = "対象アイドル:";
                this.value.text = "999";
                break;
            case StatusItem.Type.PossesedG:
                this.label.text = "所持G:";
                this.value.text = "999,999,999";
                break;
            case StatusItem.Type.TotalLessonG:
                this.label.text = "合計レッスンG:";
                this.value.text = "999,999,999";
                break;
            case StatusItem.Type.LessonG:
                this.label.text = "レッスンG:";
                this.value.text = "999,999,999";
                break;
            case StatusItem.Type.SelectedIdol:
                this.label.text = "選択アイドル:";
                this.value.text = "999/999";
                break;
            case StatusItem.Type.TotalPresent:
                this.label.text = "プレゼント数:";
                this.value.text = "999/999";
                break;
            case StatusItem.Type.Dormitory:
                this.label.text = "女子寮:";
                this.value.text = "999/999";
                break;
            case StatusItem.Type.PossesedCoin:
                this.label.text = "所持セブンスコイン:";
                this.value.text = "999,999,999";
                break;
            case StatusItem.Type.TotalSellG:
                this.label.text = "合計売却G:";
                this.value.text = "999,999,999";
                break;
            case StatusItem.Type.CollectedIdol:
                this.label.text = "集めたアイドル:";
                this.value.text = "99/99";
                break;
            default:
                // An unlisted type keeps the previous label and value text, and the width is still
                // recomputed from them.
                Debug.LogError("StatusItemType=" + type + " のformatが定義されていません。");
                break;
        }

        // Both preferred widths are measured from the text just assigned, so this must run after
        // the switch.
        this.layout.preferredWidth = this.label.preferredWidth + this.value.preferredWidth;

        this.value2 = value2;
    }

    public void ChangeValue(long value1)
    {
        // With value2 of 0, a value1 of 1234567 is shown as "1,234,567"; N0 uses the current
        // culture's group separator.
        if (this.value2 == 0)
        {
            // 値2が指定されていない場合は、値1を整数でカンマ区切りの文字列として表示
            this.value.text = string.Format("{0:N0}", value1);
        }
        else
        {
            string text;

            // With value2 of 50, a value1 of 40 is shown as "40/50", and a value1 of 60 as
            // "<color=blue>60</color>/50". The tag shows as blue only when the Text has rich text
            // enabled.
            if (value1 <= this.value2)
            {
                // 値2有り＋値1が値2以下の場合は、「値1/値2」と表示
                text = string.Format("{0:N0}/{1:N0}", value1, this.value2);
            }
            else
            {
                // 値2有り＋値1が値2より大きい場合は、「<color=blue>値1</color>/値2」と青で値1を表示
                text = string.Format("<color=blue>{0:N0}</color>/{1:N0}", value1, this.value2);
            }

            // Both branches write only the value text; the layout width is not recomputed for the
            // new text.
            this.value.text = text;
        }
    }
}
