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
			{ "Prefabs/Popup/Parts/Button", (Action<GameObject>)(p => { Child(p.transform, "button1", typeof(CanvasButton)); Child(p.transform, "button2", typeof(CanvasButton)); }) },
			{ "CommandButton", (Action<Component>)Clicks },
			{ "CommandButton.normalSprites", 3 },
			{ "CommandButton.pressedSprites", 3 },
			{ "StatusBar.items", 4 },
			{ "StatusBar.splitters", 3 },
			{ "ComboBox", (Action<Component>)(c => Set(c, "sprites", Enum.GetNames(typeof(ComboType)).Select(Blank).ToArray())) },
			{ "Prefabs/List/Card", List(typeof(CardScrollList), typeof(CardNode)) },
			{ "Prefabs/List/CoinPurchase", List(typeof(CoinPurchaseScrollList), typeof(CoinPurchaseNode)) },
			{ "Prefabs/List/Shop", List(typeof(ShopScrollList), typeof(ShopNode)) },
			{ "ShopManager.tabManager", Tabs(3) },
			{ "ShopSelectQuantityManager.shopListManager", (Action<Component>)(c => Owner(c, "shopSelectQuantityManager", "strBar", "StaBar")) },
			{ "LimitedShopManager", (Action<Component>)(c => Template(c, "listBase", typeof(LimitedShopMenuNode))) },
			{ "LimitedShopTimer.unitSprites", 4 },
			{ "GachaManager", (Action<Component>)(c => Template(c, "listBase", typeof(GachaMenuNode))) },
			{ "GachaLikeSceneBase.banner", (Action<Component>)(c => c.gameObject.AddComponent<RawImage>()) },
			{ "Prefabs/List/Item", List(typeof(ItemScrollList), typeof(ItemNode)) },
			{ "ItemManager.tabManager", Tabs(3) },
			{ "Prefabs/List/Present", List(typeof(PresentScrollList), typeof(PresentNode)) },
			{ "Prefabs/List/Friend", List(typeof(FriendScrollList), typeof(FriendNode)) },
			{ "FriendManager.tabManager", Tabs(3) },
			{ "Prefabs/List/CommentLog", List(typeof(CommentLogScrollList), typeof(CommentLogNode)) },
			{ "CommonCommentLogManager.tabManager", Tabs(2) },
			{ "Prefabs/List/Scenario", List(typeof(ScenarioScrollList), typeof(ScenarioNode)) },
			{ "Prefabs/List/Episode", List(typeof(EpisodeScrollList), typeof(EpisodeNode)) },
			{ "AdvControlButtonManager.buttons", 4 },
			{ "AdvLogScrollView.scrollRect", (Action<Component>)(c => ((ScrollRect)c).verticalScrollbar = Child(c, "Bar", typeof(Scrollbar)).GetComponent<Scrollbar>()) },
			{ "CreditManager.images", 2 },

			// The tutorial

		};

		// A unit button's inspector listener: its Button's click calls OnClick.
		static void Clicks(Component c)
		{
			var button = c.GetComponent<Button>() != null ? c.GetComponent<Button>() : c.gameObject.AddComponent<Button>();
			button.onClick.AddListener(((UnitButton)c).OnClick);
		}

		// A list prefab: a scroll rect and bar over its scroll list of that class, whose node template (inactive: the code copies it) holds the node class.
		static Action<GameObject> List(Type scrollList, Type node)
		{
			return prefab =>
			{
				prefab.AddComponent<ListScrollRect>();
				Child(prefab.transform, "Scrollbar", typeof(Scrollbar));
				var list = Child(prefab.transform, "list", scrollList);
				var nodeBase = Child(list.transform, "nodeBase", typeof(RectTransform), node);
				nodeBase.SetActive(false);
				Set(list.GetComponent(scrollList), "nodeBase", nodeBase.transform);
			};
		}

		// A part's references to the screen's manager (its owner) and to one of the manager's fields.
		static void Owner(Component part, string toOwner, string field, string ownerField)
		{
			var owner = part.transform.parent.GetComponent(Field(part, toOwner).FieldType);
			Set(part, toOwner, owner);
			Set(part, field, Get(owner, ownerField));
		}

		// A tab manager's tabs, in TabLocation order.
		static Action<Component> Tabs(int count)
		{
			return c => ((TabManager)c).Tabs = Enumerable.Range(0, count).Select(i => Child(c, "tab" + i, typeof(Tab)).GetComponent<Tab>()).ToArray();
		}

		// An abstract field's template of the screen's own node class, inactive: the code copies it.
		static void Template(Component owner, string field, Type type)
		{
			var go = Child(owner, field);
			go.SetActive(false);
			Set(owner, field, go.AddComponent(type));
		}

		// A field declared on the component's class or a base class.
		static FieldInfo Field(Component owner, string field)
		{
			var type = owner.GetType();
			while (type.GetField(field, All) == null)
			{
				type = type.BaseType;
			}
			return type.GetField(field, All);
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
			return Field(owner, field).GetValue(owner);
		}

		static void Set(Component owner, string field, object value)
		{
			Field(owner, field).SetValue(owner, value);
		}

	}
}
