/*
 * Shows a bonus countdown as "あと{m}分{s}秒" inside a frame. StartTimer stops any earlier countdown
 * first, so only the latest one runs. At the end it hides the frame and calls onFinish, which must
 * not be null.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ボーナスタイム用の時間表示クラス
/// </summary>
public class PerforMatchTopBonusTimer : MonoBehaviour
{
	private enum Type
	{
		Minute,
		Second
	}

	[SerializeField] private Image frame;
	[SerializeField] private Text txt;

	public void StartTimer(long leftTime, Action onFinish)
	{
		StopAllCoroutines();

		frame.gameObject.SetActive(true);
		StartCoroutine(GameUtility.UpdateTimer(
			leftTime,
			t => { updateTimer(t); },
			() =>
			{
				frame.gameObject.SetActive(false);
				onFinish();
			}
			));
	}

	private void updateTimer(long leftTime)
	{
		// Minutes is only the minute part (0–59), so hours are dropped. For example, 3725 seconds
		// is shown as 2分5秒.
		var span = TimeSpan.FromSeconds(leftTime);
		

		var minute = span.Minutes;
		var sec = span.Seconds;

		txt.text = "あと" + minute + "分" + sec + "秒";
	}
}
