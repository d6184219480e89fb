/*
 * Shows status entries in order, using StatusItem slots and splitter objects set up in the
 * Inspector. AddItem fills the next free slot and shows the splitter before it when an earlier
 * item exists. ResetItems hides every item and splitter and starts again at slot 0. ChangeValue
 * updates the first slot of a matching type, even a hidden one, and Linq First throws if no slot
 * matches.
 */
using System.Linq;
using UnityEngine;

/// <summary>ステータスバー</summary>
public class StatusBar : MonoBehaviour
{
    [SerializeField]
    private StatusItem[] items;

    [SerializeField]
    private GameObject[] splitters;

    // アイテム数
    private int count;

    public static void CreateInstance(TaskQueue task, System.Action<StatusBar> callback)
    {
        task.EnqueueInstantiatePrefab<StatusBar>("Bars/StatusBar", callback);
    }

    public void AddItem(StatusItem.Type type, long value1 = 0L, long value2 = 0L)
    {
        // アイテム数が1以上の場合、前にあるアイテムのsplitterを表示
        if (this.count > 0)
        {
            // Splitter i sits between item i and item i + 1, so adding the third item (count 2)
            // shows splitter 1.
            this.splitters[this.count - 1].SetActive(true);
        }

        // アイテムを表示して初期化
        this.items[this.count].gameObject.SetActive(true);
        // Initialize stores value2 and must come first, because ChangeValue formats value1 against
        // it.
        this.items[this.count].Initialize(type, value2);
        this.items[this.count].ChangeValue(value1);

        this.count++;
    }

    /// <summary>
    /// タイプで指定された項目の値を変更する
    /// </summary>
    /// <param name="type">タイプ</param>
    /// <param name="value1">値</param>
    public void ChangeValue(StatusItem.Type type, long value1)
    {
        // タイプが一致するアイテムの値を変更
        this.items.First(i => i.ItemType == type).ChangeValue(value1);
    }

    /// <summary>
    /// Slots keep their last type and text; they are hidden, not cleared.
    /// </summary>
    public void ResetItems()
    {
        foreach (StatusItem item in this.items)
        {
            item.gameObject.SetActive(false);
        }

        foreach (GameObject splitter in this.splitters)
        {
            splitter.SetActive(false);
        }

        this.count = 0;
    }
}
