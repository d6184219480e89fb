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
			{ "CanvasButton", (Action<Component>)(c => { Child(c, "background", typeof(Image)).transform.SetAsFirstSibling(); Clicks()(c); }) },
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
			{ "UnitSelectScrollList", Node(typeof(UnitSelectNode)) },
			{ "UnitSelectNode.cardImages", 3 },
			{ "CommandButton", Clicks() },
			{ "CommandButton.normalSprites", 3 },
			{ "CommandButton.pressedSprites", 3 },
			{ "CardScrollList", Node(typeof(CardNode)) },
			{ "IdolPartnerScollList", Node(typeof(IdolPartnerNode)) },
			{ "CardNode", LongTap },
			{ "UnitEditInfoBase.groups", 3 },
			{ "UnitEditGroup.Cards", 3 },
			{ "UnitEditGroup.Cards[]", typeof(UnitEditGroupCard) },
			{ "UnitEditGroupCard", (Action<Component>)(c => Link(c, "info", c.GetComponentInParent<UnitEditInfoBase>())) },
			{ "GroupLessonManager", (Action<Component>)(c => Links(Get(c, "commonManager"), "idolPanel", Get(c, "idolPanel"), "partnerPanel", Get(c, "partnersPanel"))) },
			{ "SpecialLessonManager", (Action<Component>)(c => Links(Get(c, "commonManager"), "idolPanel", Get(c, "idolPanel"), "partnerPanel", Get(c, "partnerPanel"))) },
			{ "SpecialLessonManager.partnerPanel", (Action<Component>)(c => Field(c, "type").SetValue(c, Enum.Parse(Field(c, "type").FieldType, "Partner"))) },
			{ "UnitEditManager", (Action<Component>)(c => { Link((Component)Get(c, "common"), "info", (Component)Get(c, "info")); Dragging(c); }) },
			{ "Prefabs/Popup/Parts/Button", (Action<GameObject>)(p => { Child(p.transform, "button0", typeof(CanvasButton)); Child(p.transform, "button1", typeof(CanvasButton)); }) },
			{ "GroupLessonResultManager.cardContainer", (Action<Component>)(c => { Hidden("card", 30, typeof(SsSprite))(c.gameObject); foreach (Transform card in c.transform) Anim(100, 1)(card.GetComponent<SsSprite>()); }) },
			{ "GroupLessonResultManager.basic", Anim(200, 1) },
			{ "GroupLessonResultManager.baseArrow", Anim(10, 1) },
			{ "GroupLessonResultManager", Groups("lv", "exp", "hp", "atk") },
			{ "TabManager.Tabs", 3 },
			{ "IdolDetailPopupManager.tabLabels", 3 },
			{ "IdolDetailPopupManager.raritySprites", 8 },
			{ "PotentialScrollList", Node(typeof(PotentialNode)) },
			{ "PotentialNode.potentialTypeTexts", 6 },
			{ "PotentialNode.gaugeFrameSprites", 6 },
			{ "PotentialNode.gaugeSprites", 6 },
			{ "PotentialNode.gaugePointSkillGetSprites", 6 },
			{ "PotentialNode.gaugePointTypeChageSprites", 6 },
			{ "SpecialLessonResultManager.ssSpecialLesson", Anim(150, 1) },
			{ "TypeChangeManager.mainAnimation", Anim(30, 1) },
			{ "TypeChangeManager.buttonAnimation", Anim(30, 1) },
			{ "ItemProduceCardPotentialPanel.typeName", 3 },
			{ "ItemProduceCardPotentialPanel.gauge", 3 },
			{ "ItemProduceCardPotentialPanel.GaugeBars", 6 },
			{ "ItemProduceCardPotentialPanel.GaugeFrames", 6 },
			{ "ItemProduceCardPotentialPanel.GaugeTypePoints", 6 },
			{ "ItemProduceCardPotentialPanel.GaugeSkillPoints", 6 },
			{ "ItemProduceItemSelectPanel.items", 4 },
			{ "PopupItemProduceUseItem.gaugeFrameSprites", 6 },
			{ "PopupItemProduceUseItem.gaugeCoverSprites", 6 },
			{ "PopupItemProduceUseItem.currentPointCoverSprites", 6 },
			{ "PopupItemProduceUseItem.typeIconSprites", 6 },
			{ "PopupItemProduceUseItem.skillIconSprites", 6 },
			{ "ItemProduceResultManager", (Action<Component>)(c => { if (Get(c, "gauge") != null) Links(Get(c, "gauge"), "manager", c, "ssCard", Get(c, "ssCard")); }) },
			{ "ItemProduceResultPotentialGauge.ssGauge", 3 },
			{ "ItemProduceResultPotentialGauge.ssGaugeBar", 3 },
			{ "ItemProduceResultPotentialGauge.ssTypeChangeMark", 3 },
			{ "ItemProduceResultPotentialGauge.ssSkillGetMark", 3 },
			{ "ItemProduceResultPotentialGauge.ssLightHalf", 3 },
			{ "ItemProduceResultPotentialGauge.ssLightMax", 3 },
			{ "StatusBar.items", 3 },
			{ "StatusBar.splitters", 2 },
			{ "ComboBox", (Action<Component>)(c => Set(c, "sprites", Enum.GetNames(typeof(ComboType)).Select(Blank).ToArray())) },

			// The menu's screens

			// The tutorial

		};

		// The buttons (UnitButton fields, or the component itself) whose click the inspector hands to their OnClick.
		static Action<Component> Clicks(params string[] fields)
		{
			return c =>
			{
				foreach (UnitButton button in fields.Length == 0 ? new object[] { c } : fields.Select(f => Field(c, f).GetValue(c)))
				{
					var click = button.GetComponent<Button>();
					if (click != null) click.onClick.AddListener(button.OnClick);
				}
			};
		}

		// A scroll list's node template holds the list's node class.
		static Action<Component> Node(Type node)
		{
			return c => ((Component)Field(c, "nodeBase").GetValue(c)).gameObject.AddComponent(node);
		}

		// A reference the inspector sets to another part of the scene, in place of the blank made for it (stopped first).
		static void Link(Component owner, string field, Component part)
		{
			var blank = Field(owner, field).GetValue(owner) as Behaviour;
			if (blank != null && blank != part)
			{
				blank.enabled = false;
				UnityEngine.Object.Destroy(blank.gameObject);
			}
			Field(owner, field).SetValue(owner, part);
		}

		// A long-tap controller on the part's own object (the inspector's longTapController), calling its OnLongTap.
		static Action<Component> LongTap
		{
			get
			{
				return c =>
				{
					var press = c.GetComponents<LongTapController>().FirstOrDefault() ?? c.gameObject.AddComponent<LongTapController>();
					Link(c, "longTapController", press);
					press.OnLongTap = new UnityEvent();
					press.OnLongTap.AddListener(() => c.gameObject.SendMessage("OnLongTap"));
				};
			}
		}

		// The parts of [Serializable] groups (fields of the component) that the scene file holds: a child for each
		// GameObject or component field of a group, named group.field.
		static Action<Component> Groups(params string[] fields)
		{
			return c =>
			{
				foreach (var f in fields)
				{
					var group = Field(c, f).GetValue(c);
					foreach (var part in group.GetType().GetFields(All).Where(p => typeof(UnityEngine.Object).IsAssignableFrom(p.FieldType)))
					{
						var go = part.FieldType == typeof(GameObject) ? Child(c, f + "." + part.Name) : Child(c, f + "." + part.Name, part.FieldType);
						part.SetValue(group, part.FieldType == typeof(GameObject) ? (object)go : go.GetComponent(part.FieldType));
					}
				}
			};
		}

		// A sprite player's animation asset: its last frame, played that many times.
		static Action<Component> Anim(int endFrame, int plays)
		{
			return c =>
			{
				((SsSprite)c).Animation = new SsAnimation { EndFrame = endFrame };
				((SsSprite)c).PlayCount = plays;
			};
		}

		// The edit screen's image of a dragged card: one for all nine slots, aimed at them, telling the common part.
		static void Dragging(Component manager)
		{
			var image = Child(manager, "draggingImage", typeof(DraggingImage)).GetComponent<DraggingImage>();
			var slots = ((Component)Get(manager, "info")).GetComponentsInChildren<UnitEditCardBase>(true);
			foreach (var slot in slots) Link(slot, "draggingImage", image);
			Field(image, "targets").SetValue(image, slots);
			Link(image, "manager", (Component)Get(manager, "common"));
		}

		// Pairs of a field and the part it links to.
		static void Links(object owner, params object[] pairs)
		{
			for (int i = 0; i < pairs.Length; i += 2) Link((Component)owner, (string)pairs[i], (Component)pairs[i + 1]);
		}

		// A field of the component's class or a base class.
		static FieldInfo Field(Component c, string name)
		{
			var t = c.GetType();
			while (t.GetField(name, All) == null) t = t.BaseType;
			return t.GetField(name, All);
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
