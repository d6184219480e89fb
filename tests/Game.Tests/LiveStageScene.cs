// The live stage (LiveStageMain, made through the start's table): its manager's parts, the wait for play to begin,
// and taps on the two halves of the screen at a song time.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Donuts.Network;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Xunit;

static class LiveStageScene
{
	/// <summary>The popup prefabs a one- or two-button SimplePopup is built from.</summary>
	public static void Popups()
	{
		Prefab("Popup/Base", ("Background", new[] { typeof(Image), typeof(Button) }));
		Prefab("Popup/Simple", ("CloseArea", new[] { typeof(Button) }), ("CloseButton", new[] { typeof(Button) }));
		Prefab("Popup/Parts/TopInfoPanel", ("Text", new[] { typeof(Text) }), ("HintButton", new[] { typeof(Button) }));
		var buttons = Prefab("Popup/Parts/Button", ("OK", new[] { typeof(CanvasButton) }), ("Second", new[] { typeof(CanvasButton) }));
		foreach (Transform b in buttons.transform)
			Prefab(null, ("Image", new[] { typeof(Image) })).transform.GetChild(0).SetParent(b, false);
	}

	static GameObject Prefab(string path, params (string name, Type[] with)[] children)
	{
		var root = new GameObject(path ?? "part");
		root.AddComponent<RectTransform>();
		foreach (var (name, with) in children)
		{
			var child = new GameObject(name);
			child.AddComponent<RectTransform>();
			foreach (var t in with) child.AddComponent(t);
			child.transform.SetParent(root.transform, false);
		}
		if (path != null) EngineLoop.RegisterAsset("Prefabs/" + path, root);
		return root;
	}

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
