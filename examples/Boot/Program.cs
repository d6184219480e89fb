// The start: the host's part of running the game, which Unity does from its scene files. It sets the
// engine stand-in's folders, registers each scene name to a builder of its root object and manager,
// builds the first scene (Boot), and then stands in for the touch screen with commands read from
// standard input: tap NAME [N], press NAME [N], drag NAME [N] X Y, type NAME TEXT, touch X Y, wait SECONDS, screen,
// pause, resume, relaunch, quit. Frames run only during a wait, in real time.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace BootHost
{
	public static class Program
	{
		// Scenes whose manager is not named "<scene>Manager".
		static readonly Dictionary<string, string> managerOf = new Dictionary<string, string>
		{
			{ "Tutorial", "TutorialSceneManager" },
			{ "LiveStage", "LiveStageLoader" },
			{ "LiveStageMain", "LiveStageManager" },
			{ "PreBossBattle", "PreBossManager" },
			{ "UserBattleCollectItemSelect", "UserBattleCollectItemManager" },
			{ "UserBattleCollectSetSelect", "UserBattleCollectSetManager" },
			{ "StageBattleTop", "UserBattleCollectSetManager" },
			{ "LastSupply", "EventResultManager" },
		};

		public static int Main(string[] args)
		{
			Launch();

			string line;
			while ((line = Console.ReadLine()) != null)
			{
				var parts = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
				if (parts.Length == 0 || parts[0].StartsWith("#"))
				{
					continue;
				}
				Console.WriteLine("> " + line.Trim());
				string arg = parts.Length > 1 ? parts[1].Trim() : "";
				switch (parts[0])
				{
					case "tap": Tap(arg); break;
					case "press": Press(arg); break;
					case "drag": DragTo(arg); break;
					case "type": Type(arg); break;
					case "touch": Touch(arg); break;
					case "wait": Wait(arg); break;
					case "screen": Screen(); break;
					case "pause": EngineLoop.ApplicationPause(true); break;
					case "resume": EngineLoop.ApplicationPause(false); break;
					case "relaunch": EngineLoop.Reset(); Launch(); break;
					case "quit": return 0;
					default: Console.WriteLine("commands: tap NAME [N], press NAME [N], drag NAME [N] X Y, type NAME TEXT, touch X Y, wait SECONDS, screen, pause, resume, relaunch, quit"); break;
				}
			}
			return 0;
		}

		// The app started on the device: its folders, its scenes, the first scene built.
		static void Launch()
		{
			string root = FindRoot();
			string device = Path.Combine(root, "examples", "Boot", "out");
			Folder("UNITY_PERSISTENT_DATA_PATH", Path.Combine(device, "persistent"), p => EngineLoop.PersistentDataPath = p);
			Folder("UNITY_EXTERNAL_STORAGE_PATH", Path.Combine(device, "external"), p => EngineLoop.ExternalStoragePath = p);
			Folder("UNITY_STREAMING_ASSETS_PATH", Path.Combine(root, "data", "StreamingAssets"), p => EngineLoop.StreamingAssetsPath = p);
			Folder("UNITY_RESOURCES_PATH", Path.Combine(root, "data", "Resources"), p => EngineLoop.ResourcesPath = p);

			RegisterScenes();
			BuildBoot();
		}

		// Every scene name (Scene, SubScene and LiveStageMain) to the builder of its root and manager.
		public static void RegisterScenes()
		{
			var scenes = Enum.GetNames(typeof(Scene)).Where(n => n != "None")
				.Concat(Enum.GetNames(typeof(SubScene)).Where(n => n != "MainScene"))
				.Concat(new[] { "LiveStageMain" });
			foreach (var scene in scenes)
			{
				Register(scene);
			}
			EngineLoop.Table = SceneTable.Find;
			// No sound files ship: the lengths of the live stage's song and the test music, for the sound stand-in.
			CriAtom.CueSheetCues["m001"] = new Dictionary<string, long> { { "m001", 8000 } };
			CriAtom.CueSheetCues["m098"] = new Dictionary<string, long> { { "m098", 7000 } };
		}

		// The repository's root: the folder holding Game.slnx, from the working folder or the program's.
		public static string FindRoot()
		{
			foreach (var start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
			{
				for (var d = new DirectoryInfo(start); d != null; d = d.Parent)
				{
					if (File.Exists(Path.Combine(d.FullName, "Game.slnx")))
					{
						return d.FullName;
					}
				}
			}
			return Directory.GetCurrentDirectory();
		}

		// A folder setting: the environment variable when set, else this default.
		static void Folder(string env, string fallback, Action<string> set)
		{
			if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable(env)))
			{
				Directory.CreateDirectory(fallback);
				set(fallback);
			}
		}

		static void Register(string scene)
		{
			string name;
			if (!managerOf.TryGetValue(scene, out name))
			{
				name = scene + "Manager";
			}
			var type = typeof(Boot).Assembly.GetType(name);
			if (type == null || !typeof(MonoBehaviour).IsAssignableFrom(type))
			{
				Console.WriteLine("[Boot] scene " + scene + ": no manager class " + name + ", not registered");
				return;
			}
			EngineLoop.RegisterScene(scene, () => BuildScene(scene, type));
		}

		// A loaded scene: its root object named after it, with its manager.
		static void BuildScene(string scene, Type manager)
		{
			var go = new GameObject(scene);
			go.SetActive(false);
			go.AddComponent(manager);
			go.SetActive(true);
		}

		// The first scene: under DontDestroyObjects the services that find themselves in it (the rest make
		// themselves when first asked for) and the alerts' setter; then the Boot manager.
		public static void BuildBoot()
		{
			var keep = new GameObject("DontDestroyObjects");
			foreach (var service in new[] { typeof(SoundManager), typeof(InputBlocker), typeof(TouchSwipeEffect), typeof(BackgroundManager),
				typeof(Returner), typeof(TitleDisplayManager), typeof(TutorialPointerManager), typeof(ResourceManager), typeof(SceneManager),
				typeof(LocalNotificationSetter) })
			{
				var go = new GameObject(service.Name);
				go.SetActive(false);
				go.transform.SetParent(keep.transform, false);
				go.AddComponent(service);
				go.SetActive(true);
			}
			BuildScene("Boot", typeof(Boot));
		}

		// The active object of that name or path ("Parent/name"), the Nth of those where a number follows
		// (as `screen` lists them): its click, as a finger's press and release on it.
		public static void Tap(string arg)
		{
			var go = Named(arg);
			if (go != null)
			{
				Console.WriteLine("[Boot] tap " + arg + (EngineLoop.Tap(go) ? "" : ": nothing took the click"));
			}
		}

		// A finger held on the named object for a second where the pointer is, then lifted: a long press. A popup
		// that the hold opened (new objects that take a tap) covers the object, so the release is no click on it.
		public static void Press(string arg)
		{
			var go = Named(arg);
			if (go != null)
			{
				Vector2 at = Input.mousePosition;
				var before = Tappable().Select(t => t.Value).ToList();
				EngineLoop.PointerDown(go, at);
				Wait("1");
				EngineLoop.PointerUp(Tappable().All(t => before.Contains(t.Value)) ? go : null, at);
				Console.WriteLine("[Boot] press " + arg);
			}
		}

		// A finger pressed on the named object, moved to the screen point X Y and lifted there.
		public static void DragTo(string arg)
		{
			var parts = arg.Split(' ');
			float x = 0, y = 0;
			if (parts.Length < 3 || !float.TryParse(parts[parts.Length - 2], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
				|| !float.TryParse(parts[parts.Length - 1], NumberStyles.Float, CultureInfo.InvariantCulture, out y))
			{
				Console.WriteLine("drag NAME [N] X Y");
				return;
			}
			var go = Named(string.Join(" ", parts.Take(parts.Length - 2)));
			if (go != null)
			{
				EngineLoop.Drag(go, Input.mousePosition, new Vector2(x, y));
				Console.WriteLine("[Boot] drag " + arg);
			}
		}

		// Text typed into the InputField on (or below) the named object, then the edit ended.
		static void Type(string arg)
		{
			var parts = arg.Split(new[] { ' ' }, 2);
			var go = Named(parts[0]);
			if (go != null)
			{
				var text = parts.Length > 1 ? parts[1] : "";
				Console.WriteLine("[Boot] type " + parts[0] + (EngineLoop.EnterText(go, text) ? "" : ": no input field takes text there"));
			}
		}

		// A finger on the screen at X Y for code that reads Input.touches: down for one frame, then up.
		public static void Touch(string arg)
		{
			var parts = arg.Split(' ');
			float x, y;
			if (parts.Length != 2 || !float.TryParse(parts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
				|| !float.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out y))
			{
				Console.WriteLine("touch X Y");
				return;
			}
			var finger = new Touch { position = new Vector2(x, y), phase = TouchPhase.Began, tapCount = 1 };
			EngineLoop.SetTouches(finger);
			EngineLoop.Step(1f / Boot.DefaultFps);
			finger.phase = TouchPhase.Ended;
			EngineLoop.SetTouches(finger);
			EngineLoop.Step(1f / Boot.DefaultFps);
		}

		public static GameObject Named(string arg)
		{
			var parts = arg.Split(' ');
			int index = 1;
			if (parts.Length > 1 && int.TryParse(parts[parts.Length - 1], out index))
			{
				arg = string.Join(" ", parts.Take(parts.Length - 1));
			}
			var found = Tappable().Where(p => p.Key == arg || p.Value.name == arg).Select(p => p.Value)
				.DefaultIfEmpty(GameObject.Find(arg)).ElementAtOrDefault(index - 1);
			if (found == null)
			{
				Console.WriteLine("[Boot] no active object named " + arg + (index > 1 ? " " + index : ""));
			}
			return found;
		}

		// The active objects that take a tap (an enabled click or press handler), each as "parent/name".
		static List<KeyValuePair<string, GameObject>> Tappable()
		{
			return EngineLoop.LiveObjects()
				.Where(go => go.activeInHierarchy && go.GetComponents<MonoBehaviour>().Any(h => h.isActiveAndEnabled
					&& (h is UnityEngine.EventSystems.IPointerClickHandler || h is UnityEngine.EventSystems.IPointerDownHandler)
					&& !(h is Selectable && !((Selectable)h).IsInteractable())))
				.Select(go => new KeyValuePair<string, GameObject>(Key(go), go))
				.ToList();
		}

		// An object as "parent/name".
		static string Key(GameObject go)
		{
			return (go.transform.parent != null ? go.transform.parent.name + "/" : "") + go.name;
		}

		// Steps frames at the game's frame rate for that many seconds, each frame in its real time (the
		// network and the master data load run beside the frames).
		static void Wait(string arg)
		{
			float seconds;
			if (!float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
			{
				Console.WriteLine("wait SECONDS");
				return;
			}
			var clock = Stopwatch.StartNew();
			double due = 0;
			while (due < seconds)
			{
				int rate = Application.targetFrameRate > 0 ? Application.targetFrameRate : Boot.DefaultFps;
				EngineLoop.Step(1f / rate);
				due += 1.0 / rate;
				var ahead = due - clock.Elapsed.TotalSeconds;
				if (ahead > 0)
				{
					Thread.Sleep(TimeSpan.FromSeconds(ahead));
				}
			}
		}

		// What is on screen: every active Text and the characters every active ImageString draws, with their object's
		// name, and every active Slider's value ("parent/name"); then the objects that take a tap, numbered where a name repeats.
		static void Screen()
		{
			foreach (var go in EngineLoop.LiveObjects())
			{
				foreach (var text in go.GetComponents<Text>())
				{
					if (text.isActiveAndEnabled && !string.IsNullOrEmpty(text.text))
					{
						Console.WriteLine("  " + go.name + ": " + text.text.Replace("\n", " / "));
					}
				}
				foreach (var digits in go.GetComponents<ImageString>())
				{
					var drawn = string.Concat(digits.Images.Select(i => i.gameObject.activeSelf ? Glyph(digits, i.sprite) : ' ')).TrimEnd();
					if (digits.isActiveAndEnabled && drawn.Length > 0)
					{
						Console.WriteLine("  " + go.name + ": " + drawn);
					}
				}
				foreach (var slider in go.GetComponents<Slider>())
				{
					if (slider.isActiveAndEnabled)
					{
						Console.WriteLine("  " + Key(go) + ": " + slider.value.ToString("0.##", CultureInfo.InvariantCulture));
					}
				}
			}
			foreach (var web in EngineLoop.LiveObjects().SelectMany(go => go.GetComponents<WebViewObject>()).Where(w => w.Visible))
			{
				Console.WriteLine("  [web page] " + web.Url);
			}
			var taps = Tappable();
			// The tutorial's arrow: the one tappable object it stands 75 units above (ShowForClickButton), else its point.
			foreach (var arrow in EngineLoop.LiveObjects().SelectMany(go => go.GetComponents<TutorialPointerManager>()))
			{
				var tween = (uTools.uTweenPosition)typeof(TutorialPointerManager).GetField("tween", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(arrow);
				if (tween != null && tween.gameObject.activeInHierarchy)
				{
					var at = taps.Where(p => p.Value.transform.position + Vector3.up * 75 == tween.from).Select(p => p.Key).ToList();
					Console.WriteLine("  [pointer] " + (at.Count == 1 ? at[0] : tween.from.ToString()));
				}
			}
			Console.WriteLine("  [tap] " + string.Join(", ", taps.Select((p, i) =>
			{
				var n = taps.Take(i + 1).Count(q => q.Key == p.Key);
				return p.Key + (n > 1 || taps.Skip(i + 1).Any(q => q.Key == p.Key) ? " " + n : "");
			})));
		}

		// The character a glyph sprite stands for: its place among the inspector's digits or custom pairs, or the
		// character whose sheet name (ImageString's own converters) is the sprite's name.
		static char Glyph(ImageString digits, Sprite sprite)
		{
			var own = (Sprite[])typeof(ImageString).GetField("sprites", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(digits);
			var custom = (CharSpritePair[])typeof(ImageString).GetField("customSprites", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(digits);
			if (own != null && Array.IndexOf(own, sprite) >= 0)
			{
				return (char)('0' + Array.IndexOf(own, sprite));
			}
			var pair = custom == null ? null : custom.FirstOrDefault(p => p.Sprite == sprite);
			if (pair != null)
			{
				return pair.Key;
			}
			var convert = typeof(ImageString).GetMethod("getConverter", BindingFlags.Instance | BindingFlags.NonPublic);
			foreach (ImageString.Type type in Enum.GetValues(typeof(ImageString.Type)))
			{
				var converter = (Func<char, string>)convert.Invoke(digits, new object[] { type });
				foreach (var c in "0123456789/+")
				{
					if (sprite != null && converter(c) == sprite.name)
					{
						return c;
					}
				}
			}
			return '?';
		}
	}
}
