/*
 * Holds the state of the waiting screen shown while the live start request runs: a countdown
 * timer, a failure counter bounded by MaxConnectionFaildCount, a trial phase starting at First,
 * and OnSuccess, which PvpPreLiveManager uses to leave the scene. Initialize sets up the timer
 * display. HideWaitingInfo stops the timer and hides it together with the waiting image.
 */
using System;
using Donuts;
using Donuts.Common;
using Donuts.Network;
using NetworkModel;
using UnityEngine;

public partial class PvpWaitingManager : MonoBehaviour
{
	private enum NextAction
	{
		None,
		Connect,
		Success
	}
	
	private enum TrialPhase
	{
		First = 1,
		AfterConnecting = 2,
	}
	
	private const int ReadyCompTimer = 3;
	private const int MaxConnectionFaildCount = 3;

	[SerializeField] private UnityEngine.UI.Image background;
	[SerializeField] private PvpTimer timer;
	[SerializeField] private Transform waitingImage;
	
	private readonly long[] ErrorCodes = new long[]
	{
		3401,
		3403,
		3404,
		3410,
		3411,
		3414,
		3415,
		3416,
		3417
	};

	private TrialPhase trial = TrialPhase.First;

	private int failedCount = 0;

	public event Action<IResPvpBase> OnSuccess;
	
	[SerializeField] private bool debugRareBoss;

	public void Initialize()
	{
		this.timer.Initialize();
	}

	public void HideWaitingInfo()
	{
		timer.StopTimer();
		timer.gameObject.SetActive(false);
		waitingImage.gameObject.SetActive(false);
	}
}
