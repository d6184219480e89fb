/*
 * Adds tabs to the list manager. SetUp stores one data list per tab and queues sprite loads;
 * LinkToTab or LinkToButtonGroup wire controls to Switch. Switch applies that tab's sprites and
 * reloads its data. SetUp must run first, because every other method reads dataList.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class TabListManagerBase<T, U> : ListManagerBase<T, U>
    where T : IListData
    where U : ScrollListBase<T>
{
    #region SerializeField

    /// <summary>
    /// Lists matched to tabs by position; a tab with no entry keeps the sprite set before it.
    /// </summary>
    [SerializeField] private List<SpriteID> normalSpriteIdList;
    [SerializeField] private List<SpriteID> selectedSpriteIdList;
    [SerializeField] private List<SpriteID> pickupSpriteIdList;
    [SerializeField] private List<SpriteID> warningSpriteIdList;

    #endregion SerializeField

    #region protected変数

    /// <summary>
    /// The outer index is the tab, and each inner list holds that tab's rows.
    /// </summary>
    protected List<List<T>> dataList;

    #endregion protected変数

    #region private変数

    private List<Sprite> normalSpriteList = new List<Sprite>();
    private List<Sprite> selectedSpriteList = new List<Sprite>();
    private List<Sprite> pickupSpriteList = new List<Sprite>();
    private List<Sprite> warningSpriteList = new List<Sprite>();
    /// <summary>
    /// Passed as the list offset by MakeList; it stays zero unless a subclass sets it.
    /// </summary>
    protected Vector2 position = Vector2.zero;

    #endregion private変数

    #region プロパティ

    public int TabCount
    {
        get { return this.dataList.Count; }
    }

    #endregion プロパティ

    public virtual void SetUp(TaskQueue queue, List<List<T>> dataList)
    {
        this.dataList = dataList;

        normalSpriteIdList.ForEach(id =>
        {
            // Each callback appends, so a sprite's position follows the order the queue invokes
            // callbacks, and a second SetUp appends another set.
            queue.EnqueueLoadSprite(id, s => this.normalSpriteList.Add(s));
        });

        selectedSpriteIdList.ForEach(id =>
        {
            queue.EnqueueLoadSprite(id, s => this.selectedSpriteList.Add(s));
        });

        pickupSpriteIdList.ForEach(id =>
        {
            queue.EnqueueLoadSprite(id, s => this.pickupSpriteList.Add(s));
        });

        warningSpriteIdList.ForEach(id =>
        {
            queue.EnqueueLoadSprite(id, s => this.warningSpriteList.Add(s));
        });
    }

    public void MakeList(Action callback, int defaultIndex = 0, int pickupId = 0)
    {
        this.setSprites(defaultIndex);
        // Applies the default tab's sprites before building its list.
        this.MakeList(dataList[defaultIndex], callback, position.x, position.y, -1, -1, pickupId);
    }

    public void LinkToTab(TabManager tabManager)
    {
        for (int index = 0; index < this.dataList.Count; index++)
        {
            // The loop index is cast straight to TabLocation, so tab order must match the enum
            // values; absent tabs are skipped.
            TabLocation location = (TabLocation)index;
            if (tabManager[location] == null)
            {
                continue;
            }
            // location is declared inside the loop, so each delegate captures its own tab.
            tabManager[location].AddDelegate(() => this.Switch((int)location));
        }
    }

    public void LinkToButtonGroup(List<CommandButton> group)
    {
        for (int index = 0; index < this.dataList.Count; index++)
        {
            // Copied so that each button's closure switches to its own tab rather than the loop's
            // final index.
            int i = index;
            if (group.Count <= index)
            {
                continue;
            }
            group[index].ButtonTapped += () => this.Switch(i);
        }
    }

    public virtual void Switch(int index, Action callback = null, bool animationFlg = true, int pickupId = 0)
    {
        this.setSprites(index);
        Reload(dataList[index], callback, animationFlg, pickupId);
    }

    private void setSprites(int index)
    {
        NormalSprite = normalSpriteList.Count <= index ? NormalSprite : normalSpriteList[index];
        SelectedSprite = selectedSpriteList.Count <= index ? SelectedSprite : selectedSpriteList[index];
        PickupedSprite = pickupSpriteList.Count <= index ? PickupedSprite : pickupSpriteList[index];
        // warningImage is changed only when it exists and this tab has a warning sprite.
        if (warningImage != null && warningSpriteList.Count > index)
        {
            warningImage.sprite = warningSpriteList[index];
        }
    }

    /// <summary>
    /// Only the stored data changes; the shown list updates on the next Switch or MakeList for that
    /// tab.
    /// </summary>
    public void UpdateData(int index, List<T> data)
    {
        this.dataList[index] = data;
    }
}
