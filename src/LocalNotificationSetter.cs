/*
 * Schedules local notifications for when stamina and charisma are fully recovered, at the moment
 * the app is paused. It cancels every pending notification when the component is enabled or the
 * app resumes. A gauge is scheduled only if its notification option is on.
 */
using UnityEngine;
using Donuts.Common;
using Donuts;
using LocalNotification;

public class LocalNotificationSetter : MonoBehaviour {

	private const string StaminaRecoveryMessage = "スタミナが全回復しました!";
	private const string CharismaRecoveryMessage = "カリスマが全回復しました!";

	void OnEnable()
	{
		LocalNotificationManager.CancelAllNotification();
	}
	
	/// <summary>
	/// ポーズ開始・終了を通知します
	/// </summary>
	void OnApplicationPause(bool pauseStatus)
	{
		// The else branch also runs when pausing with no Player instance, so that case cancels
		// pending notifications instead of scheduling new ones.
		if (pauseStatus && Player.Instance != null)
		{
			Option option = Player.Instance.Option;
			if(option.Notification.Stamina)
			{
				int StaminaRemainTime = Player.Instance.GetRestRecoveryTime(GaugeManager.Type.Stamina);
				
				// A remaining time of zero or less schedules nothing for this gauge.
				if (0 < StaminaRemainTime)
				{
					LocalNotificationManager.SetNotification (StaminaRecoveryMessage, StaminaRemainTime, StaminaRecoveryMessage);
				}
			}

			if(option.Notification.Charisma)
			{
				int CharismaRemainTime = Player.Instance.GetRestRecoveryTime(GaugeManager.Type.Charisma);
				
				if (0 < CharismaRemainTime)
				{
					LocalNotificationManager.SetNotification (CharismaRecoveryMessage, CharismaRemainTime, CharismaRecoveryMessage);
				}
			}
		}
		else
		{
			LocalNotificationManager.CancelAllNotification();
		}
	}
}
