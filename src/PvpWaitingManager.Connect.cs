using System;
using System.Linq;
using Donuts.Network;
using NetworkModel;

public partial class PvpWaitingManager
{
	private Func<DefaultParam> paramCreator;

	public void Connect<T>(Func<DefaultParam> paramCreator) where T : BaseResponse, IResPvpBase
	{
		// A new param set is made on every call, since trial is added to it each time.
		this.paramCreator = paramCreator;
		trial = TrialPhase.First;
		failedCount = 0;
		gameObject.SetActive(true);
		background.gameObject.SetActive(true);
		waitingImage.gameObject.SetActive(true);
		connect<T>();
	}

	private void connect<T>() where T : BaseResponse, IResPvpBase
	{
		var param = paramCreator();
		// First on the opening call, AfterConnecting once the server has asked to connect again.
		param.AddParam(new StringParam<long>("trial", (long)trial));
		var request = ApiClient.Instance.MakeRequest<T>(param);
		request.OnError -= request.DefaultError;
		request.OnError += onError<T>;
		request.OnSuccess += onConnected<T>;
		StartCoroutine(request.Connect());
	}

	private void onError<T>(Error error) where T : BaseResponse, IResPvpBase
	{
		// Codes in ErrorCodes end at once with the server's message. Other errors retry; with a
		// limit of 3, the third failure in a row stops.
		if (!ErrorCodes.Contains(error.errorCode) && ++failedCount < MaxConnectionFaildCount)
		{
			connect<T>();
			return;
		}

		HideWaitingInfo();
		Action exit = () => SceneManager.Instance.LoadSubScene(SubScene.PvpTop);
		if (ErrorCodes.Contains(error.errorCode))
		{
			SimplePopup.OkMessageWindow(error.errorMessage, exit);
		}
		else
		{
			SimplePopup.OkMessageWindow(MessageID.ConnectionFailed, exit);
		}
	}

	private void onConnected<T>(T res) where T : BaseResponse, IResPvpBase
	{
		// Reset on success, so only failures in a row count toward the limit.
		failedCount = 0;
		// Any other NextAction does nothing.
		switch ((NextAction)res.userNextAction)
		{
			case NextAction.Connect:
				trial = TrialPhase.AfterConnecting;
				timer.gameObject.SetActive(true);
				// The server sets the wait in frames before the next poll.
				timer.StartTimer((int)res.nextConnectionFrame, connect<T>);
				break;
			case NextAction.Success:
				HideWaitingInfo();
				StartCoroutine(GameUtility.WaitSeconds(() =>
				{
					if (OnSuccess != null)
					{
						OnSuccess(res);
					}
				}, ReadyCompTimer));
				break;
		}
	}
}
