/*
 * Fills up to five reward image slots from the result's straight-win reward list, shifts the row
 * to match how many are used, and uses the last used slot's tween to signal completion. Each
 * texture-load callback fills the next free slot in the order the callbacks run, through a counter
 * they share. Initialize must run before Show: Show turns the object on and starts every child
 * FrameTween. When the chosen last tween finishes, the input blocker is released and the caller's
 * callback runs.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Donuts;
using Donuts.Network;

public class PerforMatchBattleResultRewardSw : MonoBehaviour
{
    private FrameTween[] tweens;
    [SerializeField]
    private RawImage[] rewards;
    [SerializeField]
    private RawImage panelEventPoint;
    [SerializeField]
    private FrameTween lastTween;

    /// <summary>
    /// 初期化とセットアップ
    /// </summary>
    public void Initialize(TaskQueue task, NetworkModel.ResTeamBattleResult res, Action onFinish)
    {
        //それぞれの報酬セットアップ
        if (res.rewardEventStraightWinsList != null)
        {
            // Slot index shared by the load callbacks. It advances only when a texture arrives, so
            // slots are filled in callback order rather than by list position.
            var i = 0;
            var maxCnt = 0;
            foreach (var reward in res.rewardEventStraightWinsList)
            {
                var ty = (RewardType)reward.rewardType;

                var fileName = ty == RewardType.Card ?
                    CardMaster.GetCardFileName(reward.rewardId) : ty.GetIconFileName(reward.rewardId);
                task.EnqueueLoadTexture(fileName, (tex) =>
                {
                    rewards[i].gameObject.SetActive(true);
                    rewards[i].texture = tex;
                    // Keeps the slot's width and sets the height from the texture's aspect ratio:
                    // width 100 with a 200x400 texture gives height 200.
                    var sizeY = rewards[i].rectTransform.sizeDelta.x * tex.height / tex.width;
                    rewards[i].rectTransform.SetSizeDeltaY(sizeY);
                    i++;
                });
                maxCnt++;

                //最大5つまで
                if (maxCnt > 4)
                {
                    break;
                }
            }
            // Index of the last used slot: a list of 3 gives 2 and a shift of -110; lists of 5 or
            // more give 4. An empty list gives -1, so nothing moves and the serialized lastTween
            // stays in use.
            var addX = (res.rewardEventStraightWinsList.Length > 5 ? 4 : res.rewardEventStraightWinsList.Length - 1);
            if (addX >= 0 && addX <= 4)
            {
                rewards[0].transform.parent.AddPositionX(-55 * addX);
                lastTween = rewards[addX].GetComponent<FrameTween>();
            }
        }

        // If the reward list is null, the serialized lastTween is the one listened to.
        lastTween.OnShowFinish.AddListener(() =>
        {
            InputBlocker.Instance.Release();
            onFinish();
        });
    }

    public void Show()
    {
        gameObject.SetActive(true);

        tweens = GetComponentsInChildren<FrameTween>();
        //トゥイーン開始
        tweens.ForEach((t) =>
        {
            if (t != null)
            {
                t.StartTween();
            }
        });
    }

}
