/*
 * Keeps the screen awake on request, and hands the timeout back to the system setting only after
 * the delay in GameUtility.WaitSeconds.
 */
using Donuts;
using UnityEngine;
using Donuts.Common;

public class SleepTimeManager : SingletonMonoBehaviour<SleepTimeManager> {
    public void NeverSleep()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    public void  SystemSetting()
    {
        StartCoroutine(GameUtility.WaitSeconds(() => Screen.sleepTimeout = SleepTimeout.SystemSetting));
    }
}
