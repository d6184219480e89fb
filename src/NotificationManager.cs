using UnityEngine;
using Donuts.Common;
using Donuts.Network;

/// <summary>
/// Registers this device's push token with the server (setup/device/token) after login.
/// </summary>
public class NotificationManager : SingletonMonoBehaviour<NotificationManager>
{
	public void RegisterToken()
	{
		PushService.Register((token) =>
		{
			if(string.IsNullOrEmpty(token)) return;

			var request = ApiClient.Instance.MakeRequest<NetworkModel.ResRegistDeviceToken>(
				new StringParam<string>("deviceToken", token, true));
			// A failed registration is not the player's concern; it is sent again at the next login.
			request.OnError -= request.DefaultError;
			request.OnError += (error) => Debug.LogWarning("NotificationManager: token not registered: " + error.errorMessage);
			StartCoroutine(request.Connect());
		});
	}
}
