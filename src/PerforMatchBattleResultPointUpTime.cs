/*
 * Plays the bonus-time point-up animation with input blocked; when it ends, it runs the caller's
 * onFinish, releases the block and hides itself.
 */
using UnityEngine;
using System;

public class PerforMatchBattleResultPointUpTime : MonoBehaviour
{
    [SerializeField]
    private SsSprite ssPointUpTime;

    public void Initialize(Action onFinish)
    {
        ssPointUpTime.AnimationFinished = (ss) =>
        {
            onFinish();
            InputBlocker.Instance.Release();
            ssPointUpTime.gameObject.SetActive(false);
        };
    }

    public void Show()
    {
        InputBlocker.Instance.Block();
        ssPointUpTime.gameObject.SetActive(true);
        GameUtility.Replay(ssPointUpTime);
        SoundManager.Instance.PlaySE(SE.ItemProduceGetSkill);
    }

    public void Hide()
    {
        ssPointUpTime.gameObject.SetActive(false);
    }

}
