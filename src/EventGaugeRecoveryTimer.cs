/*
 * Counts down a gauge recovery time on minute and second digit displays and reports each tick to
 * OnCountdown.
 */
using System;
using UnityEngine;

/// <summary>
/// イベント　ゲージ回復タイマー
/// </summary>
public class EventGaugeRecoveryTimer : MonoBehaviour
{
  [SerializeField]
  private ImageString minutes;

  [SerializeField]
  private ImageString seconds;

  private long recoverySeconds;

  public Action<long> OnCountdown;

  public void Initialize(long recoveryTime, long recoverySeconds)
  {
    this.recoverySeconds = recoverySeconds;

    this.minutes.Initialize(ImageString.Type.PvpTopRecover);
    this.seconds.Initialize(ImageString.Type.PvpTopRecover);

    this.UpdateRecoveryTime(recoveryTime);
  }

  public void UpdateRecoveryTime(long recoveryTime)
  {
    // Negative times are clamped to 0.
    recoveryTime = recoveryTime <= 0 ? 0 : recoveryTime;

    // Stops any earlier timer so only one countdown drives the display.
    this.StopAllCoroutines();
    this.StartCoroutine(GameUtility.UpdateTimer(recoveryTime, countdown));
  }

  private void countdown(long recoveryTime)
  {
    var timespan = TimeSpan.FromSeconds((double)recoveryTime);

    // Minutes are total minutes, not capped at 59: 3725 seconds shows 062 and 05.
    var timeMinutes = (int)Math.Floor(timespan.TotalMinutes);

    minutes.SetText(timeMinutes.ToString( "D3" ));
    seconds.SetText(timespan.Seconds.ToString( "D2" ));

    // 外側に現在の残り時間を…
    this.OnCountdown( recoveryTime );
  }
}
