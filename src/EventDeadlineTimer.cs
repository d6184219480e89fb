/*
 * Shows remaining event time as days, hours and minutes on three digit displays, indexed by the
 * Type enum.
 */
using System;
using UnityEngine;

/// <summary>
/// 期間限定イベント残り時間表示タイマー
/// </summary>
public class EventDeadlineTimer : MonoBehaviour
{
  [SerializeField]
  private ImageString[] timeArray;

  private enum Type
  {
    Day    = 0,
    Hour   = 1,
    Minute = 2,
  }

  public void Initialize(ImageString.Type type = ImageString.Type.PvpTopTimer)
  {
    timeArray.ForEach(time => 
    {
      time.Initialize(type);
    });
  }

  public void UpdateImageString(long leftTime)
  {
    // Seconds are dropped: 90061 seconds shows 1 day, 1 hour, 1 minute.
    var timespan = TimeSpan.FromSeconds((double)leftTime);

    this.timeArray[(int)Type.Day].SetText(timespan.Days);
    this.timeArray[(int)Type.Hour].SetText(timespan.Hours);
    this.timeArray[(int)Type.Minute].SetText(timespan.Minutes);
  }
}
