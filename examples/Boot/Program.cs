// The start: the host's part of running the game, which Unity does from its scene files. It sets the
// engine stand-in's folders, registers each scene name to a builder of its root object and manager,
// builds the first scene (Boot), and then stands in for the touch screen with commands read from
// standard input: tap NAME, wait SECONDS, screen, quit. Frames run only during a wait, in real time.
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
		};

		// What a scene file holds beyond its manager and is needed to go on: references and listeners set
		// in the inspector, made before the scene's root wakes.
		static readonly Dictionary<string, Action<Component>> wiring = new Dictionary<string, Action<Component>>
		{
			{ "Title", WireTitle },
			{ "MyPage", WireMyPage },
		};

		public static int Main(string[] args)
		{
			string root = FindRoot();
			string device = Path.Combine(root, "examples", "Boot", "out");
			Folder("UNITY_PERSISTENT_DATA_PATH", Path.Combine(device, "persistent"), p => EngineLoop.PersistentDataPath = p);
			Folder("UNITY_EXTERNAL_STORAGE_PATH", Path.Combine(device, "external"), p => EngineLoop.ExternalStoragePath = p);
			Folder("UNITY_STREAMING_ASSETS_PATH", Path.Combine(root, "data", "StreamingAssets"), p => EngineLoop.StreamingAssetsPath = p);
			Folder("UNITY_RESOURCES_PATH", Path.Combine(root, "data", "Resources"), p => EngineLoop.ResourcesPath = p);

			RegisterScenes();
			BuildBoot();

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
					case "wait": Wait(arg); break;
					case "screen": Screen(); break;
					case "quit": return 0;
					default: Console.WriteLine("commands: tap NAME, wait SECONDS, screen, quit"); break;
				}
			}
			return 0;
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

		// A loaded scene: its root object named after it, with its manager, woken once its wiring is made.
		static void BuildScene(string scene, Type manager)
		{
			var go = new GameObject(scene);
			go.SetActive(false);
			var component = go.AddComponent(manager);
			Action<Component> wire;
			if (wiring.TryGetValue(scene, out wire))
			{
				wire(component);
			}
			go.SetActive(true);
		}

		// The first scene: under DontDestroyObjects the services that find themselves in it (the rest make
		// themselves when first asked for), with the parts they read from the inspector; then the Boot manager.
		public static void BuildBoot()
		{
			var keep = new GameObject("DontDestroyObjects");
			Service<SoundManager>(keep, null);
			Service<InputBlocker>(keep, null);
			Service<TouchSwipeEffect>(keep, null);
			Service<BackgroundManager>(keep, m => Part(m, "bgCanvas", typeof(RawImage)));
			Service<Returner>(keep, m =>
			{
				var back = (Component)Part(m, "backButton", typeof(Button), typeof(CanvasButton));
				Part(back, null, typeof(Image));
				Part(m, "myPageButton", typeof(Button));
			});
			Service<TitleDisplayManager>(keep, m => Part(m, "titleSsa", typeof(SsSprite), typeof(MeshRenderer)));
			Service<TutorialPointerManager>(keep, m => Part(m, "tween", typeof(RawImage)));
			Service<ResourceManager>(keep, m => Field(m, "dummySprite").SetValue(m, Blank()));
			BuildScene("Boot", typeof(Boot));
		}

		static void Service<T>(GameObject keep, Action<Component> wire) where T : Component
		{
			var go = new GameObject(typeof(T).Name);
			go.SetActive(false);
			go.transform.SetParent(keep.transform, false);
			var service = go.AddComponent<T>();
			if (wire != null)
			{
				wire(service);
			}
			go.SetActive(true);
		}

		// Title: the fill's fade ends in OnFadeComplete; the two faders sit on a graphic and start when told.
		static void WireTitle(Component manager)
		{
			var fill = (UIFader)Part(manager, "fill", typeof(Image));
			var tapToStart = (UIFader)Part(manager, "tapToStart", typeof(Image));
			foreach (var fader in new[] { fill, tapToStart })
			{
				fader.PlayOnAwake = false;
				fader.OnComplete = new UnityEvent();
			}
			fill.OnComplete.AddListener(((TitleManager)manager).OnFadeComplete);
		}

		// MyPage: the coin count is a button; it and the gauges draw with their own digit sprites (blank:
		// no art ships); the layout's scene buttons sit in a grid and its information panel has a child.
		static void WireMyPage(Component manager)
		{
			var status = (Component)Part(manager, "status");
			Digits((Component)Part(status, "coin", typeof(Button)));
			foreach (var gauge in new[] { "staminaGauge", "charismaGauge" })
			{
				Digits((Component)Part((Component)Part(status, gauge), "Text"));
			}
			var layout = (Component)Part(manager, "layoutManager");
			Part(layout, "sceneButton", typeof(GridLayoutGroup));
			Part((Component)Part(layout, "informationTrans"), null);
		}

		// An ImageString's glyphs: the ten digits, and the slash and space its callers also draw.
		static void Digits(Component imageString)
		{
			Field(imageString, "sprites").SetValue(imageString, Enumerable.Range(0, 10).Select(i => Blank()).ToArray());
			Field(imageString, "customSprites").SetValue(imageString, "/ ".Select(c => new CharSpritePair { Key = c, Sprite = Blank() }).ToArray());
		}

		static Sprite Blank()
		{
			return Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), new Vector2(0.5f, 0.5f));
		}

		// A child object named after the owner's field, with the given components and the field's own,
		// put in the field (before the owner wakes, so its placeholder is not made); with no field, a plain child.
		static object Part(Component owner, string field, params Type[] with)
		{
			var info = field == null ? null : Field(owner, field);
			var go = new GameObject(field ?? "Child");
			go.AddComponent(typeof(RectTransform));
			go.transform.SetParent(owner.transform, false);
			foreach (var type in with)
			{
				go.AddComponent(type);
			}
			object part = go;
			if (info == null)
			{
				return part;
			}
			if (info.FieldType != typeof(GameObject))
			{
				part = go.GetComponent(info.FieldType) ?? go.AddComponent(info.FieldType);
			}
			info.SetValue(owner, part);
			return part;
		}

		static FieldInfo Field(Component owner, string name)
		{
			return owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
		}

		public static void Tap(string name)
		{
			var go = GameObject.Find(name);
			if (go == null)
			{
				Console.WriteLine("[Boot] tap: no active object named " + name);
				return;
			}
			Console.WriteLine("[Boot] tap " + name + (EngineLoop.Tap(go) ? "" : ": nothing took the click"));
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
				int rate = Application.targetFrameRate > 0 ? Application.targetFrameRate : 30;
				EngineLoop.Step(1f / rate);
				due += 1.0 / rate;
				var ahead = due - clock.Elapsed.TotalSeconds;
				if (ahead > 0)
				{
					Thread.Sleep(TimeSpan.FromSeconds(ahead));
				}
			}
		}

		// Every active, enabled Text with its object's name.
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
			}
		}
	}
}
