/*
 * Intimacy phase of the result screen. Each card reward fills one IntimateItem, and all items
 * animate together. ShowPopup then shows one popup per reward with maxIntimateRewardGet above 0.
 * After the last one closes, onFinish runs.
 */
using Donuts;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LiveStageResultIntimate : LiveStageResultPart
{
    [SerializeField]
    private Image unitName;

    [SerializeField]
    private Sprite[] unitSprites;

    [SerializeField]
    private IntimateItem[] items;

    Queue<NetworkModel.CardReward> popups =new Queue<NetworkModel.CardReward>();

    System.Action onFinish;

    public void Initialize(LiveStageResultManager.Data data, System.Action onFinish)
    {
        // The sprite index is UnitId minus 48, so UnitId 48 maps to the first sprite.
        unitName.sprite = unitSprites[data.Unit.UnitId - 48];
        
        var rewards = data.Result.cardRewardList;
        for(int i = 0; i < rewards.Length; i++)
        {
            // Each item animates over 20 frames; the items array needs at least as many entries as
            // there are rewards.
            items[i].SetData(rewards[i], 20);
            if(rewards[i].maxIntimateRewardGet > 0)
            {
                popups.Enqueue(rewards[i]);
            }
        }

        this.onFinish = onFinish;
    }

    public void StartAnimation()
    {
        items.ForEach(i =>
        {
            i.StartAnimation();
        });
    }

    /// <summary>
    /// Each popup's close calls ShowPopup again, so popups appear one at a time until the queue is
    /// empty, and then onFinish runs.
    /// </summary>
    public void ShowPopup()
    {
        if(popups.Count == 0)
        {
            onFinish();
            return;
        }

        BasePopUp<IntimatePopup>.CreateInstance(popup =>
        {
            popup.SetData(popups.Dequeue());
            popup.OnClose += ShowPopup;
            popup.Show();
            SoundManager.Instance.PlaySE(SE.LevelUp);
        }, PopUpAlphaType.Light);
    }
}
