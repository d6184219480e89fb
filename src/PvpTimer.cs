/*
 * Countdown display that runs GameUtility.UpdateTimer as a coroutine. Each tick writes the value
 * to the label and CurrentTime, and the callback runs at the end. Starting again first stops the
 * previous run.
 */
using System;
using Donuts;
using Donuts.Common;
using UnityEngine;

public class PvpTimer : MonoBehaviour
{
	[SerializeField]
	private ImageString timerString;
	
	private int remainingTime;

	private Coroutine timer;

	public int CurrentTime => remainingTime;
	
	public void Initialize()
	{
		timerString.Initialize(ImageString.Type.PvpLimitTime);
	}

	public void StartTimer(int t, Action callback = null)
	{
		if (timer != null)
		{
			StopTimer();
		}

		timer = StartCoroutine(GameUtility.UpdateTimer(t, time =>
		{
			timerString.SetText(time);
			remainingTime = (int)time;
		}, callback));
	}

	public void StopTimer()
	{
		StopCoroutine(timer);
	}
}
