/*
 * Shows the player's energy points as a row of images and keeps that count in step with a recovery
 * countdown. Initialize copies the current and maximum points from the server data, turns every
 * image off, and starts the timer with the seconds left until the gauge is full. On each countdown
 * tick, onTimerCountdown turns the remaining seconds back into a point count, and updateEventCp
 * lights that many images. OnUseItem refreshes the points after an item is used and restarts the
 * countdown. The recover button only forwards the tap to RecoverAction when a handler is set.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using NetworkModel;
using Donuts.Common;

/// <summary>
/// エナジーゲージ
/// </summary>
public class PerforMatchEpGauge : MonoBehaviour
{
    [SerializeField] private Image[] gauges;
    [SerializeField] private Image[] gaugesBlinker;
    [SerializeField] private EventGaugeRecoveryTimer timer;
    [SerializeField] private Button recoverButton;

    public Action RecoverAction;
    private int curNum;
    private int maxNum;
    private long recoveryTimeSecond;

    /// <summary>
    /// ユーザーが所持しているepポイント
    /// </summary>
    public int UserEpGaugeNum { get { return curNum; } }

    public void Initialize(TaskQueue task, EventCp data, long recoveryTimeSecond)
    {
        this.recoveryTimeSecond = recoveryTimeSecond;

        curNum = (int)data.numPoint;
        maxNum = (int)data.maxPoint;

        // Images are only ever switched on by updateEventCp, so this is the one place where all of
        // them start hidden.
        gauges.ForEach((g) => g.enabled = false);
        gaugesBlinker.ForEach((g) => g.enabled = false);

        var time = getNaturalRecoveryTime(data.recoveryTime);
        // The handler is attached before timer.Initialize, so a tick raised during initialisation
        // still reaches the gauge.
        timer.OnCountdown += onTimerCountdown;
        timer.Initialize(time, recoveryTimeSecond);

        recoverButton.onClick.AddListener(() =>
        {
            if (RecoverAction != null)
            {
                RecoverAction();
            }
        });

        recoverButton.AddTapSE();
    }


    /// <summary>
    /// ゲージの更新
    /// </summary>
    /// <param name="eventCpNum"></param>
    private void updateEventCp(int eventCpNum)
    {
        curNum = eventCpNum;

        // Take stops at the array length, so a count larger than the number of images lights every
        // image.
        gauges.Take(curNum).ForEach((g) => g.enabled = true);
        gaugesBlinker.Take(curNum).ForEach((g) => g.enabled = true);
    }

    /// <summary>
    /// Counts down from maxNum, taking one point for each started recoveryTimeSecond period still
    /// left. For example, with maxNum 5, a period of 600 and 1300 seconds left, the steps are
    /// 1300→700 (4), 700→100 (3) and 100→-500 (2), so two points are shown. A remaining time of
    /// zero or less gives maxNum.
    /// </summary>
    private void onTimerCountdown(long recoveryTime)
    {
        var curNum = maxNum;
        while (recoveryTime > 0)
        {
            recoveryTime -= recoveryTimeSecond;
            curNum--;
        }

        updateEventCp(curNum);
    }

    /// <summary>
    /// Reads recoveryTime as a unix timestamp and uses the curNum and maxNum fields, so those must
    /// be set before the call. For example, with a period of 600, maxNum 5, curNum 2 and 100
    /// seconds passed, the result is 3000 - 100 - 1200 = 1700.
    /// </summary>
    protected long getNaturalRecoveryTime(long recoveryTime)
    {
        var maxRecoveryTime = recoveryTimeSecond * maxNum;
        var passedTime = Utility.GetUnixTime() - recoveryTime;
        var leftRecoveryTime = maxRecoveryTime - passedTime - (curNum * recoveryTimeSecond);
        return leftRecoveryTime;
    }

    /// <summary>
    /// アイテム使用時
    /// </summary>
    public void OnUseItem(EventCp data)
    {
        // maxNum and curNum are updated first because getNaturalRecoveryTime below reads both of
        // them.
        maxNum = (int)data.maxPoint;
        updateEventCp((int)data.numPoint);

        var recoveryTime = data.recoveryTime;
        var nextTime = getNaturalRecoveryTime(recoveryTime);
        timer.UpdateRecoveryTime(nextTime);
    }
}
