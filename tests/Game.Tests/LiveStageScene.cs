// The live stage (LiveStageMain, made through the start's table): its manager's parts, the wait for play to begin,
// and taps on the two halves of the screen at a song time.
using System.Linq;
using System.Reflection;
using Donuts.Network;
using UnityEngine;
using Object = UnityEngine.Object;
using Xunit;

static class LiveStageScene
{
	public static LiveStageManager Manager { get { return Object.FindObjectOfType<LiveStageManager>(); } }

	public static T Part<T>(string field)
	{
		return (T)typeof(LiveStageManager).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Manager);
	}

	/// <summary>Runs until play has begun, closing the popup of the missing background bundle.</summary>
	public static void WaitStart()
	{
		int frames = 0;
		Assert.True(Host.RunUntil(() =>
		{
			var popup = Object.FindObjectOfType<SimplePopup>();
			var ok = popup == null ? null : popup.GetComponentsInChildren<CanvasButton>().FirstOrDefault();
			if (ok != null && ok.gameObject.activeInHierarchy && ++frames % 30 == 0) ok.OnClick();   // the scene binds the Button to OnClick
			var m = Manager;
			return m != null && (bool)typeof(LiveStageManager).GetField("isStarted", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(m);
		}), Host.Log());
	}

	/// <summary>Feeds a new touch on a half of the screen so that it is read when the song is at hit - early.</summary>
	public static void TapAt(float hit, float early, params bool[] lefts)
	{
		Assert.True(Host.RunUntil(() => hit - SoundManager.Instance.Time <= early + 1f / 30f));
		EngineLoop.SetTouches(lefts.Select((l, i) => new Touch { fingerId = i, phase = TouchPhase.Began, position = new Vector2(l ? 10 : ScreenManager.Width - 10, 10) }).ToArray());
		Host.RunFrames(1);
		EngineLoop.SetTouches();
		Host.RunFrames(1);
	}
}
