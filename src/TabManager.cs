/*
 * Holds the tabs, indexed by TabLocation, and sets them up through a task queue.
 */
using UnityEngine;

/// <summary>
/// タブの初期化と選択状態を管理する
/// </summary>
public class TabManager : MonoBehaviour
{
    public Tab[] Tabs;

    public Tab this[TabLocation location]
    {
        get { return Tabs[(int)location]; }
    }

    /// <summary>
    /// タブ画像を読み込み、各タブを初期化して先頭のタブを選択する
    /// </summary>
    public void SetUp(TaskQueue task)
    {
        Sprite selectedSprite = null;
        Sprite normalSprite = null;
        task.EnqueueLoadSprite(SpriteID.TabActive, s => selectedSprite = s);
        task.EnqueueLoadSprite(SpriteID.TabInactive, s => normalSprite = s);
        // Queued after both sprite loads so the captured sprites are in place before the tabs use
        // them. Tabs must hold at least one tab.
        task.Enqueue(() =>
        {
            foreach (var tab in Tabs)
            {
                tab.Initialize(this, normalSprite, selectedSprite);
            }
            Tabs[0].Select();
            task.Next();
        });
    }
}
