// The live stage's engine scene (LiveStageMain) as its scene file would hold it: the manager with its parts,
// their references to each other, the note template (inactive) and the animation slots they index. Plus the
// song's length for the CRI stand-in, and helpers to tap the two halves of the screen at a song time.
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
	/// <summary>Registers the wired LiveStageMain builder (Host.Boot registers the bare one again).</summary>
	public static void Register(long songMs)
	{
		CriAtom.CueSheetCues["m001"] = new Dictionary<string, long> { { "m001", songMs } };
		CriAtom.CueSheetCues["m098"] = new Dictionary<string, long> { { "m098", songMs } };
		EngineLoop.RegisterScene("LiveStageMain", Build);
		// the OK popup the stage shows when the background bundle is missing (none ship)
		Popups();
	}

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

	static void Build()
	{
		var root = new GameObject("LiveStageMain");
		root.SetActive(false);
		var manager = root.AddComponent<LiveStageManager>();
		var parts = new List<Component> { manager };
		T Part<T>(string name, GameObject parent = null) where T : Component
		{
			var go = new GameObject(name);
			go.transform.SetParent((parent ?? root).transform, false);
			var c = go.AddComponent<T>();
			parts.Add(c);
			return c;
		}
		var notes = new GameObject("notes");
		notes.transform.SetParent(root.transform, false);
		var note = Part<Note>("noteBase", notes);
		note.gameObject.SetActive(false);
		var container = Part<NotesContainer>("container");
		Set(container, "noteDatas", Enumerable.Range(0, 3).Select(i => Inner(container, "AnimationContainer", "States", new SsAnimation[4])).ToArray(),
			container.GetType().GetNestedType("AnimationContainer", BindingFlags.NonPublic));
		var score = Part<ScoreManager>("scoreManager");
		Set(score, "rankDatas", new SsAnimation[5]);
		Set(score, "meterItems", Enum.GetValues(typeof(ScoreRank)).Cast<ScoreRank>().Select(r => { var m = Part<RankMeterItem>("meter" + r); m.Target = r; return m; }).ToArray());
		var sisters = Part<SistersTimeManager>("sistersTimeManager");
		Set(sisters, "toggleEffects", new[] { Part<SsSprite>("toggleEnd"), Part<SsSprite>("toggleStart") });
		var unit = Part<LiveStageUnitManager>("unitManager");
		Set(unit, "skillBGDatas", new SsAnimation[5]);
		Set(unit, "skillEffectDatas", new SsAnimation[5]);
		var tap = Part<TapButton>("tapButton");
		foreach (var f in new[] { "leftActive", "leftDeactive", "rightActive", "rightDeactive" })
			Set(tap, f, new[] { new SsAnimation(), new SsAnimation() });
		Set(tap, "left", Part<SsSprite>("tapLeft"));   // calibration destroys the left one
		Set(tap, "right", Part<SsSprite>("tapRight"));
		Set(manager, "noteLine", new GameObject("noteLine"));
		var hits = new[] { Part<HitItem>("hitLeft"), Part<HitItem>("hitRight") };
		foreach (var h in hits)
		{
			Set(h, "evaluationDFData", new SsAnimation[6]);
			Set(h, "evaluationEXData", new SsAnimation[6]);
		}
		Set(manager, "hitItems", hits);
		Set(manager, "overlayDatas", new SsAnimation[4]);
		Set(manager, "noteBase", note);
		var bg = Part<SsSprite>("bg");
		bg.Animation = new SsAnimation();
		Set(manager, "bg", bg);
		Part<HPManager>("hpManager");
		Part<PauseMenu>("pauseMenu");
		// every part's reference to another part of this scene
		foreach (var owner in parts)
			for (var t = owner.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly))
				{
					var match = parts.FirstOrDefault(p => p != owner && f.FieldType == p.GetType());
					if (match != null && f.GetValue(owner) == null)
						f.SetValue(owner, match);
				}
		root.SetActive(true);
	}

	static object Inner(object owner, string type, string field, object value)
	{
		var t = owner.GetType().GetNestedType(type, BindingFlags.NonPublic);
		var o = Activator.CreateInstance(t);
		t.GetField(field).SetValue(o, value);
		return o;
	}

	static void Set(object owner, string field, object value, Type element = null)
	{
		var f = owner.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
		if (element != null)
		{
			var src = (Array)value;
			var arr = Array.CreateInstance(element, src.Length);
			Array.Copy(src, arr, src.Length);
			value = arr;
		}
		f.SetValue(owner, value);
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
