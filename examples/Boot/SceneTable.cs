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
			{ "CanvasButton", (Action<Component>)(c => { Child(c, "background", typeof(Image)).transform.SetAsFirstSibling(); Click(c); }) },
			{ "ImageString.sprites", 10 },
			{ "ImageString", (Action<Component>)(c => Set(c, "customSprites", "/ ".Select(k => new CharSpritePair { Key = k, Sprite = Blank(k.ToString()) }).ToArray())) },
			{ "MyPageStatus.coin", (Action<Component>)(c => c.gameObject.AddComponent<Button>()) },
			{ "MyPageStatus.charismaGauge", (Action<Component>)(c => Set(c, "type", GaugeManager.Type.Charisma)) },
			{ "MyPageMenu.buttons", 15 },
			{ "Prefabs/Popup/NewInformation", Hidden("information", 6, typeof(Button)) },
			{ "MyPageLayoutManager.informationTrans", (Action<Component>)(c => Child(c, "Child")) },
			// Scout, bosses, battles, raid
			{ "UnitCity.labelAnimations", 6 },
			{ "MapManager", (Action<Component>)(c => Hide(c, "cityBase")) },
			{ "MapButtons", (Action<Component>)(c => Hide(c, "bossButton", "legendButton", "eventButton", "moveAreaButton")) },
			{ "Prefabs/Popup/AreaList", (Action<GameObject>)(p => { Back(p); Hidden("areas", 1, typeof(AreaListManager))(p); Hidden("legends", 1, typeof(LegendListManager))(p); }) },
			{ "Prefabs/Popup/SpotList", (Action<GameObject>)(p => Back(p)) },
			{ "Prefabs/List/Area", List(typeof(AreaScrollList), typeof(AreaNode)) },
			{ "Prefabs/List/Legend", List(typeof(LegendScrollList), typeof(LegendNode)) },
			{ "Prefabs/List/Spot", List(typeof(SpotScrollList), typeof(SpotNode)) },
			{ "ScoutManager", (Action<Component>)(c => Scout(c)) },
			{ "ScoutScreen", (Action<Component>)(c => { var b = Child(c, "scoutButton", typeof(ButtonWithEvent)).GetComponent<ButtonWithEvent>(); b.onClick.AddListener(() => ((ScoutScreen)c).onClicked(b)); }) },
			{ "ActionIcon", (Action<Component>)(c => c.gameObject.AddComponent<Button>().onClick.AddListener(((ActionIcon)c).OnClick)) },
			{ "ScoutSpotStatus.dropImage", 3 },
			{ "ScoutSpotStatus.dropFrames", 3 },
			{ "FeverTimeManager.slots", 3 },
			{ "Prefabs/List/FeverTimeResult", List(typeof(FeverTimeResultScrollList), typeof(FeverTimeResultNode)) },
			{ "PreBossManager", (Action<Component>)(c => Hide(c, "bossInfo", "raidInfo", "scoutBossName")) },
			{ "UnitChangeFrame.unitImages", 3 },
			{ "PreBossChain.numbers", 2 },
			{ "PreBossChain.chains", 2 },
			{ "PreBossRaidChara.images", 4 },
			{ "BattleManager", (Action<Component>)(c => Battle(c)) },
			{ "Battler.ssCountdownCharaList", 5 },
			{ "Battler.ssVsCharaList", 5 },
			{ "Battler.ssTeamCharaList", 5 },
			{ "Battler.ssBonusList", 5 },
			{ "BattleVsPhase.ssCharaList", 2 },
			{ "BattleCountdownPhase.ssEffect", 2 },
			{ "BattleCountdownPhase.ssHpBar", 2 },
			{ "BattleCountdownPhase.ssCharaList", 2 },
			{ "BattleCountdownPhase.canvasHpBars", 2 },
			{ "BattleComboPhase.ssCharaList", 2 },
			{ "Prefabs/List/RewardItem", List(typeof(RewardItemScrollList), typeof(RewardItemNode)) },
			{ "RaidManager.tabManager", (Action<Component>)(c => ((TabManager)c).Tabs = Enumerable.Range(0, 3).Select(i => Child(c, "tab" + i, typeof(Tab)).GetComponent<Tab>()).ToArray()) },
			{ "Prefabs/List/RaidBattle", List(typeof(RaidBattleScrollList), typeof(RaidBattleNode)) },
			{ "RaidBattleNode.gaugePositionList", 2 },
			{ "RaidBattleNode.levelPositionList", 2 },
			{ "Prefabs/List/CollectSet", List(typeof(CollectSetScrollList), typeof(CollectSetNode)) },
			{ "CollectItemsPanel.itemInfoList", 3 },
			{ "UserBattleEnemySelectManager", (Action<Component>)(c => ((Component)Get(c, "statusGauges")).name = "UserStatusGauges") },
			{ "Prefabs/List/CollectEnemy", List(typeof(CollectEnemyScrollList), typeof(CollectEnemyNode)) },
			{ "Prefabs/List/BattleLog", List(typeof(BattleLogScrollList), typeof(BattleLogNode)) },
			{ "CommandButton", (Action<Component>)Click },
			{ "CommandButton.normalSprites", 3 },
			{ "CommandButton.pressedSprites", 3 },
			{ "Prefabs/Popup/Parts/Button", (Action<GameObject>)(p => { Child(p.transform, "button0", typeof(CanvasButton)); Child(p.transform, "button1", typeof(CanvasButton)); }) },
			{ "Prefabs/List/PopupItem", List(typeof(PopupItemScrollList), typeof(PopupItemNode)) },

			// Lives, calibration, PvP, team battle

			// Cards: units, lessons, item produce, sell, roster, card detail

			// The menu's screens

			// The tutorial

		};

		// A list prefab (List/NAME): the scroll rect, its content with the scroll list, and the (hidden) node it copies.
		static Action<GameObject> List(Type scroll, Type node)
		{
			return prefab =>
			{
				prefab.AddComponent<ListScrollRect>();
				var bar = Child(prefab.transform, "Scrollbar", typeof(Scrollbar), typeof(Image));
				bar.GetComponent<Scrollbar>().targetGraphic = bar.GetComponent<Image>();
				var content = Child(prefab.transform, "Content", scroll).GetComponent(scroll);
				var nodeBase = Child(content, "nodeBase", node).GetComponent<RectTransform>();
				nodeBase.sizeDelta = new Vector2(100, 100);
				nodeBase.gameObject.SetActive(false);
				scroll.BaseType.GetField("nodeBase", All).SetValue(content, nodeBase);
			};
		}

		// A popup's back button, which the code collects from the popup's children.
		static void Back(GameObject popup)
		{
			Child(popup.transform, "BackButton", typeof(CanvasButton));
		}

		// The scout scene: its presentation beside the manager, the walker found by name, the fever's links to the
		// scene's own parts, and the canvas its icons go to.
		static void Scout(Component c)
		{
			var anim = c.gameObject.AddComponent<ScoutAnimationOrderManager>();
			((GameObject)Get(anim, "nextButton")).AddComponent<Button>().onClick.AddListener(((ScoutManager)c).OnNextSpot);
			((Component)Get(c, "scoutWalker")).name = "WalkerManager";
			var fever = (Component)Get(c, "feverTime");
			UnityEngine.Object.Destroy(((Component)Get(fever, "animManager")).gameObject);
			UnityEngine.Object.Destroy(((Component)Get(fever, "scoutSpotStatus")).gameObject);
			Set(fever, "animManager", anim);
			Set(fever, "scoutSpotStatus", Get(c, "spotStatus"));
			Child(c, "FilterCanvas");
		}

		// Parts of a scene that the code shows when it has their data: inactive in the file.
		static void Hide(Component owner, params string[] fields)
		{
			foreach (var field in fields)
			{
				((Component)Get(owner, field)).gameObject.SetActive(false);
			}
		}

		// The battle scene: the two sides and the phases in play order, each phase on its own child, inactive (it
		// wakes when played) with what its file holds.
		static void Battle(Component c)
		{
			var player = Part(c, typeof(Battler), true);
			var enemy = Part(c, typeof(Battler), true);
			Set(enemy, "type", Battler.Type.Enemy);
			var phases = new[] { typeof(BattleBeginningPhase), typeof(BattleVsPhase), typeof(BattleCountdownPhase), typeof(BattleTurnPhase),
				typeof(BattleComboPhase), typeof(CollectItemPhase), typeof(BattleEndPhase) }.Select(t => (BattlePhase)Part(c, t, false)).ToList();
			foreach (var phase in phases)
			{
				Set(phase, "manager", c);
				Set(phase, "battlePlayer", player);
				Set(phase, "battleEnemy", enemy);
				typeof(EngineLoop).GetMethod("FillPlaceholders", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { phase });
			}
			Set(c, "battlePhaseList", phases);
		}

		// A scene part on its own child, active or not.
		static Component Part(Component owner, Type type, bool active)
		{
			var go = new GameObject(type.Name);
			go.SetActive(active);
			go.AddComponent<RectTransform>();
			go.transform.SetParent(owner.transform, false);
			return go.AddComponent(type);
		}

		// A unit button's click as the inspector binds it: the button's click calls its OnClick.
		static void Click(Component c)
		{
			var click = c.GetComponent<Button>();
			if (click != null)
			{
				click.onClick.AddListener(((UnitButton)c).OnClick);
			}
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
