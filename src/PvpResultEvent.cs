/*
 * Fills the event half of a PvP result screen from the server response: the player name, leader
 * icon, win/lose mark, rating and event points as before/after pairs, the rank emblem, and one
 * reward icon per filled slot. Reward textures load through the caller's TaskQueue, so they appear
 * only when that queue runs. The onFinish callback is attached to whichever FrameTween is chosen
 * last, which tells the owning scene when it may advance.
 */
using Donuts;
using Donuts.Network;
using System;
using UIParts;
using Unity.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using NetworkModel;

public class PvpResultEvent : MonoBehaviour
{
    [SerializeField]
    PvpResultMark result;
    [SerializeField]
    PvpResultBeforeAfter voltage;
    [SerializeField]
    PvpResultBeforeAfter point;
    [SerializeField]
    Image rank;
    [SerializeField]
    Sprite[] rankSprites;
    [SerializeField]
    Image rankUp;
    [SerializeField]
    RawImage[] rewards;
    [SerializeField]
    Text name;
    [SerializeField]
    LiveStageIcon icon;
    [SerializeField]
    FrameTween lastTween;
    public void Initialize(TaskQueue task, PvpResultManager.Data data, Action onFinish)
    {
        UserEventResult result = data.Result.userEventResult;
        name.text = Player.Instance.UserStatus.userName;
        icon.SetData(data.Leader, ChartType.dummy);
        this.result.SetData(data.MatchResult);
        voltage.SetData(result.rating, result.newRating);
        // The before value is the total minus what this match earned. For example, a total of 1200
        // with 150 gained shows 1050 → 1200.
        point.SetData(result.userEventPoint - result.getUserEventPoint, result.userEventPoint);
        // ratingClass indexes rankSprites directly, so the sprite order must follow the class
        // numbering.
        rank.sprite = rankSprites[result.ratingClass];
        // When the class changed, the rank-up badge is shown and its tween becomes the finishing
        // one, unless a reward tween replaces it below.
        if (result.ratingClass != result.newRatingClass)
        {
            rankUp.enabled = true;
            lastTween = rankUp.GetComponent<FrameTween>();
        }
        // Only as many rewards as both the slots and the list allow are shown; extra entries are
        // dropped.
        var count = Mathf.Min(rewards.Length, data.Result.rewardEventAchieveList.Length);
        for (int i = 0; i < count; i++)
        {
            var reward = data.Result.rewardEventAchieveList[i];
            var target = rewards[i];
            var type = (RewardType)reward.rewardType;
            var fileName = type == RewardType.Card
                ? CardMaster.GetCardFileName(reward.rewardId)
                : type.GetIconFileName(reward.rewardId);
            task.EnqueueLoadTexture(fileName, tex =>
            {
                target.gameObject.SetActive(true);
                target.texture = tex;
                // Keeps the texture's aspect ratio at the slot's width. For example, width 100
                // with a 200x100 texture gives height 50.
                var height = target.rectTransform.sizeDelta.x * tex.height / tex.width;
                target.rectTransform.SetSizeDeltaY(height);
            });
        }

        var lastIndex = count - 1;
        // Shifts the reward row left by 55 units per extra reward, so three rewards move it by
        // -110.
        rewards[0].transform.parent.AddPositionX(-55 * lastIndex);
        if (lastIndex >= 0)
        {
            lastTween = rewards[lastIndex].GetComponent<FrameTween>();
        }
        lastTween.OnShowFinish.AddListener(() => onFinish());
    }
}
