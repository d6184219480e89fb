/*
 * Drives the friend lists. MakeList stores the rows and the list type, finds the parent
 * FriendManager or FriendSearchManager, queues the loads of the empty-list warning sprites and the
 * check mark texture, then builds the list. When a list is empty, disableSceneDatas turns off that
 * list type's select-all control and shows its warning image, and enableSceneDatas undoes this
 * before each Reload. MakeList must run before Reload or CheckAll, because those rely on the
 * parent manager and sprites it sets up.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

using Donuts;

/// <summary>
/// ListManager for FriendListData.
/// </summary>
public class FriendListManager : ListManagerBase<FriendListData, FriendScrollList>
{
    // Warning image to display when there is no Data.
    Sprite noFriendSprite = null;
    Sprite noNoticeSprite = null;
    Sprite noRequestSprite = null;
    Sprite noSearchMatchSprite = null;
    Sprite noOtherPlayerFriendSprite = null;

    /// <summary>
    /// Only one of these is looked up, depending on whether the list type is Search; the other
    /// stays null.
    /// </summary>
    private FriendManager friendManager = null;
    private FriendSearchManager searchManager = null;

    /// <summary>
    /// The current list type, which chooses the select-all control and warning sprite used by the
    /// enable and disable steps.
    /// </summary>
    FriendListType listType;

    private Texture2D checkMark = null;

    /// <summary>
    /// Make wholelist.
    /// </summary>
    public void MakeList(List<FriendListData> data, FriendListType type, Action callback)
    {
        listDatas = data;
        listType = type;

        if (type != FriendListType.Search)
        {
            friendManager = GetComponentInParent<FriendManager>();
        }
        else
        {
            searchManager = GetComponentInParent<FriendSearchManager>();
        }

        TaskQueue task = new TaskQueue();
        task.EnqueueLoadSprite(SpriteID.FriendNoFriendWarning, (sprite) => { noFriendSprite = sprite; });
        task.EnqueueLoadSprite(SpriteID.FriendNoRequestWarning, (sprite) => { noRequestSprite = sprite; });
        task.EnqueueLoadSprite(SpriteID.FriendNoNoticeWarning, (sprite) => { noNoticeSprite = sprite; });
        task.EnqueueLoadSprite(SpriteID.FriendSearchNoMatchWarning, (sprite) => { noSearchMatchSprite = sprite; });
        task.EnqueueLoadSprite(SpriteID.OtherPlayerNoFriendWarning, (sprite) => { noOtherPlayerFriendSprite = sprite; });
        task.EnqueueLoadTexture("checkmark.png", (tex) => { checkMark = tex; });
        // This step is enqueued after the sprite and texture loads, so the empty check and the
        // check mark assignment come after those loads in the queue.
        task.Enqueue(() =>
        {
            MakeList(listDatas, () =>
            {
                if (callback != null)
                {
                    callback();
                }

                if (listDatas.Count == 0)
                {
                    disableSceneDatas();
                }

                // Set after the list is built, so the CheckMark child of each created node
                // instance gets the loaded texture.
                scrollList.SetCheckMarkTexture(checkMark);
            });
        });
        task.Start();
    }


    /// <summary>
    /// Reload whole list.
    /// Number of list elements varies.
    /// </summary>
    public void Reload(FriendListType type, List<FriendListData> datas = null)
    {
        listType = type;

        // Restores the select-all control and hides the warning first. The completion callback
        // disables them again if the reloaded list is empty.
        enableSceneDatas();

        base.Reload(datas,
          () =>
          {
              if (listDatas.Count == 0)
              {
                  disableSceneDatas();
              }

              CheckSelectChange();
          });
    }

    /// <summary>
    /// Whole list becomes invalid.
    /// </summary>
    private void disableSceneDatas()
    {
        // A list type not covered here disables no control, but it still shows the warning image
        // with whatever sprite it last had.
        switch (listType)
        {
            case FriendListType.FriendTop:
                friendManager.FriendCheckAll.Disable();
                warningImage.sprite = noFriendSprite;
                break;
            case FriendListType.RequestSituation:
                friendManager.RequestCheckAll.Disable();
                warningImage.sprite = noRequestSprite;
                break;
            case FriendListType.Notice:
                friendManager.NoticeCheckAll.Disable();
                warningImage.sprite = noNoticeSprite;
                break;
            case FriendListType.Search:
                searchManager.CheckAll.Disable();
                warningImage.sprite = noSearchMatchSprite;
                break;
            case FriendListType.OtherPlayer:
                friendManager.FriendCheckAll.Disable();
                warningImage.sprite = noOtherPlayerFriendSprite;
                break;
        }

        warningImage.gameObject.SetActive(true);
        warningImage.SetNativeSize();
    }

    /// <summary>
    /// Whole list become valid.
    /// </summary>
    private void enableSceneDatas()
    {
        switch (listType)
        {
            case FriendListType.FriendTop:
            case FriendListType.OtherPlayer:
                friendManager.FriendCheckAll.Enable();
                break;
            case FriendListType.RequestSituation:
                friendManager.RequestCheckAll.Enable();
                break;
            case FriendListType.Notice:
                friendManager.NoticeCheckAll.Enable();
                break;
            case FriendListType.Search:
                searchManager.CheckAll.Enable();
                break;
        }

        warningImage.gameObject.SetActive(false);
    }

    /// <summary>
    /// Select all data of one page.
    /// </summary>
    public void CheckAll(int max = int.MaxValue)
    {
        // Rows already selected count against max. Example: max 10 with 3 selected lets at most 7
        // more be checked, in list order, skipping rows that are selected or not selectable. If
        // more than max are already selected, max goes negative and Take yields nothing. With the
        // default int.MaxValue, every selectable row is checked.
        max -= GetSelectedData().Count;
        foreach (FriendListData node in listDatas.Where(c => { return !c.IsSelected && c.IsSelectable; }).Take(max))
        {
            node.IsSelected = true;
        }

        // Refreshes the nodes so their check images show the new flags.
        scrollList.UpdateAllNode();

        CheckSelectChange();
    }
}
