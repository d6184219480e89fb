// The start's table of what each absent scene and prefab file holds that the code cannot run without, and no more:
// the engine stand-in asks it when it fills a blank. "Class.field": a Type (the field's concrete class), an int (an
// array's length, blank elements named after the field and their index) or an Action<Component> (the blank's content,
// made before it wakes). "Class": an Action<Component> run on each such component before it wakes (inspector
// listeners, settings the code never sets). A resource path: an Action<GameObject> on that blank prefab.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace BootHost
{
	public static class SceneTable
	{
		static readonly Dictionary<string, object> table = new Dictionary<string, object>
		{
			// Boot, Title, My Page, popups
			{ "Boot.logos", 1 },
			{ "UIFader", (Action<Component>)(c => Graphic(c)) },
			{ "TitleManager.fill", (Action<Component>)(c => Fader(c, "OnFadeComplete")) },
			{ "TitleManager.tapToStart", (Action<Component>)(c => Fader(c, null)) },
			{ "CanvasButton", (Action<Component>)(c => { Child(c, "background", typeof(Image)).transform.SetAsFirstSibling(); Clicks(c); }) },
			{ "ImageString.sprites", 10 },
			{ "ImageString", (Action<Component>)(c => Set(c, "customSprites", "/ ".Select(k => new CharSpritePair { Key = k, Sprite = Blank(k.ToString()) }).ToArray())) },
			{ "MyPageStatus.coin", (Action<Component>)(c => c.gameObject.AddComponent<Button>()) },
			{ "MyPageStatus.charismaGauge", (Action<Component>)(c => Set(c, "type", GaugeManager.Type.Charisma)) },
			{ "MyPageMenu.buttons", 15 },
			{ "Prefabs/Popup/NewInformation", Hidden("information", 6, typeof(Button)) },
			{ "MyPageLayoutManager.informationTrans", (Action<Component>)(c => Child(c, "Child")) },
			// Scout, bosses, battles, raid

			// Lives, calibration, PvP, team battle

			// Cards: units, lessons, item produce, sell, roster, card detail

			// The menu's screens

			// The tutorial
			{ "TutorialSceneManager", (Action<Component>)(c => ((Component)Get(c, "inputNameManager")).gameObject.SetActive(false)) },
			{ "Prefabs/Popup/Parts/Button", (Action<GameObject>)(p => { Child(p.transform, "button1", typeof(CanvasButton)); Child(p.transform, "button2", typeof(CanvasButton)); }) },
			{ "SelectTypeManager.typeSprites", 6 },
			{ "SelectTypeWindow.typeUnits", 6 },
			{ "AdvControlButtonManager.buttons", 4 },
			{ "AdvControlButtonManager.spriteStateSets", 3 },
			{ "AdvLogScrollView.scrollRect", (Action<Component>)(c => ((ScrollRect)c).verticalScrollbar = Child(c, "verticalScrollbar", typeof(Scrollbar)).GetComponent<Scrollbar>()) },

		};

		// A unit button's inspector listener: its Button's click calls OnClick.
		static void Clicks(Component c)
		{
			var button = c.GetComponent<Button>() != null ? c.GetComponent<Button>() : c.gameObject.AddComponent<Button>();
			button.onClick.AddListener(((UnitButton)c).OnClick);
		}

		public static object Find(string key)
		{
			object entry;
			return table.TryGetValue(key, out entry) ? entry : null;
		}

		// A fader that plays when told, on a graphic; when its fade ends it calls its owner's method.
		static void Fader(Component fader, string onComplete)
		{
			var f = (UIFader)fader;
			f.PlayOnAwake = false;
			if (onComplete != null)
			{
				f.OnComplete = new UnityEvent();
				f.OnComplete.AddListener(() => fader.transform.parent.gameObject.SendMessage(onComplete));
			}
		}

		// What the code reaches of an abstract Graphic on the same object: an Image.
		static void Graphic(Component c)
		{
			if (c.GetComponent<Graphic>() == null)
			{
				c.gameObject.AddComponent<Image>();
			}
		}

		static Sprite Blank(string name)
		{
			var sprite = Sprite.Create(new Texture2D(2, 2), new Rect(0, 0, 2, 2), new Vector2(0.5f, 0.5f));
			sprite.name = name;
			return sprite;
		}

		// A child of a blank, for what the code reaches by index or collects rather than asks for by name (a blank
		// makes it, with the components asked for), inactive where the code shows it.
		static GameObject Child(Component owner, string name, params Type[] with)
		{
			var found = owner.transform.Find(name);
			var go = found != null ? found.gameObject : new GameObject(name);
			go.transform.SetParent(owner.transform, false);
			foreach (var type in with)
			{
				if (go.GetComponent(type) == null)
				{
					go.AddComponent(type);
				}
			}
			return go;
		}

		static Action<GameObject> Hidden(string name, int count, params Type[] with)
		{
			return prefab =>
			{
				for (int i = 0; i < count; i++)
				{
					Child(prefab.transform, name + i, with).SetActive(false);
				}
			};
		}

		const BindingFlags All = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

		static object Get(Component owner, string field)
		{
			return owner.GetType().GetField(field, All).GetValue(owner);
		}

		static void Set(Component owner, string field, object value)
		{
			owner.GetType().GetField(field, All).SetValue(owner, value);
		}
	}
}
