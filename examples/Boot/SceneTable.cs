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
			{ "CanvasButton", (Action<Component>)(c => Child(c, "background", typeof(Image)).transform.SetAsFirstSibling()) },
			{ "UnitButton", (Action<Component>)(c => (c.GetComponent<Button>() ?? c.gameObject.AddComponent<Button>()).onClick.AddListener(((UnitButton)c).OnClick)) },
			{ "ImageString.sprites", 10 },
			{ "ImageString", (Action<Component>)(c => Set(c, "customSprites", "/ ".Select(k => new CharSpritePair { Key = k, Sprite = Blank(k.ToString()) }).ToArray())) },
			{ "MyPageStatus.coin", (Action<Component>)(c => c.gameObject.AddComponent<Button>()) },
			{ "MyPageStatus.charismaGauge", (Action<Component>)(c => Set(c, "type", GaugeManager.Type.Charisma)) },
			{ "MyPageMenu.buttons", 15 },
			{ "Prefabs/Popup/NewInformation", Hidden("information", 6, typeof(Button)) },
			{ "MyPageLayoutManager.informationTrans", (Action<Component>)(c => Child(c, "Child")) },
			// Scout, bosses, battles, raid

			// Lives, calibration, PvP, team battle
			{ "LiveStageSubSceneBase.songTypeSprites", 6 },
			{ "LiveStageSubSceneBase.songDifficultySprites", 6 },
			{ "SongSelectManager.difficultyButtons", 3 },
			{ "SongSelectManager.categorySprites", 2 },
			{ "SongSelectManager.categoryOnSprites", 2 },
			{ "ChartNode.icons", 3 },
			{ "ChartNode", (Action<Component>)(c => { Set(c, "iconSprites", Rows(c, "iconSprites", "Rank", 4, 8)); ((ChartNode)c).Button.onClick.AddListener(((ChartNode)c).OnTap); }) },
			{ "GuestScrollList", Node<GuestListNode>() },
			{ "SongSelectInfo.typeSprites", 6 },
			{ "SongSelectInfo.stars", 5 },
			{ "LiveStageUnitSelectManager.unitSprites", 10 },
			{ "LiveStageUnitSelectManager", (Action<Component>)(c => ((Button)Get(c, "start")).onClick.AddListener(((LiveStageUnitSelectManager)c).OnTapStart)) },
			{ "UnitNode.icons", 9 },
			{ "LiveStageIcon.frameSprites", 12 },
			{ "LiveStageIcon.frameOnSprites", 12 },
			{ "Prefabs/Popup/Parts/Button", (Action<GameObject>)(p => { for (int i = 0; i < 2; i++) { var b = Child(p.transform, "button" + i, typeof(Button), typeof(CanvasButton)); b.GetComponent<Button>().onClick.AddListener(b.GetComponent<CanvasButton>().OnClick); } }) },
			{ "LiveStageManager.hpManager", Parts<LiveStageManager>("manager") },
			{ "LiveStageManager.unitManager", Parts<LiveStageManager>("scoreManager", "hpManager", "sistersTimeManager") },
			{ "LiveStageManager.noteBase", Parts<LiveStageManager>("liveStageManager") },
			{ "LiveStageManager.pauseMenu", Parts<LiveStageManager>("manager") },
			{ "LiveStageManager.bg", (Action<Component>)(c => ((SsSprite)c).Animation = new SsAnimation()) },
			{ "LiveStageManager.hitItems", 2 },
			{ "LiveStageManager.overlayDatas", 4 },
			{ "LiveStageManager", (Action<Component>)(c => { ((Component)Get(c, "noteBase")).gameObject.SetActive(false); ((Component)Get(c, "pauseMenu")).gameObject.SetActive(false); }) },
			{ "NotesContainer", (Action<Component>)(c => Set(c, "noteDatas", Rows(c, "noteDatas", "States", 3, 4))) },
			{ "ScoreManager.rankDatas", 5 },
			{ "ScoreManager.meterItems", 5 },
			{ "ScoreManager", (Action<Component>)(c => ((RankMeterItem[])Get(c, "meterItems")).Select((m, i) => m.Target = (ScoreRank)i).ToArray()) },
			{ "SistersTimeManager.toggleEffects", 2 },
			{ "LiveStageUnitManager.skillBGDatas", 5 },
			{ "LiveStageUnitManager.skillEffectDatas", 5 },
			{ "TapButton.leftDeactive", 2 },
			{ "TapButton.leftActive", 2 },
			{ "TapButton.rightDeactive", 2 },
			{ "TapButton.rightActive", 2 },
			{ "LiveStageResultCommon.difficultySprites", 5 },
			{ "LiveStageResultCommon.rankSprites", 5 },
			{ "LiveStageResultScore.evaluationNumbers", 5 },
			{ "LiveStageResultReward.cards", 5 },
			{ "LiveStageResultIntimate.unitSprites", 10 },
			{ "LiveStageResultIntimate.items", 9 },
			{ "LiveStageResultIntimate", (Action<Component>)(c => Intimate((LiveStageResultIntimate)c)) },
			{ "LiveStageResultManager.tapToNext", (Action<Component>)(c => TapPanel(c, c.transform.parent.GetComponent<LiveStageResultManager>().OnTapNext)) },
			{ "OptionManager.tabManager", (Action<Component>)(c => ((TabManager)c).Tabs = Enumerable.Range(0, 4).Select(i => Child(c, "tab" + i, typeof(Tab)).GetComponent<Tab>()).ToArray()) },
			{ "OptionManager", (Action<Component>)(c => Panels(c, "groups", typeof(OptionGamePanel), typeof(OptionSoundPanel), typeof(OptionLiveStagePanel), typeof(OptionNotificationPanel))) },
			{ "OptionGamePanel.textSpeed", (Action<Component>)(c => { OptionButtons(c, 3); Set(c, "buttonTypes", new[] { CanvasButton.Type.Slow, CanvasButton.Type.Normal, CanvasButton.Type.Fast }); }) },
			{ "OptionSoundPanel.movie", (Action<Component>)(c => OptionButtons(c, 1)) },
			{ "OptionLiveStagePanel.autoCalibration", (Action<Component>)(c => OptionButtons(c, 2)) },
			{ "MyPageManager.pvpIcon", (Action<Component>)Blinker },
			{ "MyPageManager.perforMatchIcon", (Action<Component>)Blinker },
			{ "PvpVoltagePanel.rankSprites", 10 },
			{ "PvpVoltageCard.imageStrings", 5 },
			{ "EventSideMenu.menuButtons", 4 },
			{ "EventDeadlineTimer.timeArray", 3 },
			{ "PvpUnitSelectChart.typeSprites", 6 },
			{ "PvpUnitSelectChart.difficultySprites", 6 },
			{ "PvpUnitSelectManager.unitSprites", 10 },
			{ "PvpUnitSelectManager.leaderPortraits", 3 },
			{ "PvpPreLiveHololliumPanel.hololliumButtons", 5 },
			{ "PvpPreLiveHololliumPanel.hololliumScripts", 5 },
			{ "PvpPreLiveHololliumPanel.scoreUpSprites", 5 },
			{ "PvpPrePanel.showAnimations", 1 },
			{ "PvpResultMark.effects", 2 },
			{ "PvpResultManager.tapToNext", (Action<Component>)(c => TapPanel(c, c.transform.parent.GetComponent<PvpResultManager>().OnTapNext)) },
			{ "PvpResultEvent.rankSprites", 10 },
			{ "PvpResultEvent.rewards", 3 },
			{ "PvpPreLiveManager.enemyPanel", (Action<Component>)(c => Set(c, "type", Enum.Parse(c.GetType().GetField("type", All).FieldType, "Enemy"))) },
			{ "PvpPreLiveReadyPanel.words", 2 },
			{ "PvpTopManager.levelSelectImages", 3 },
			{ "PvpTopManager.difficultyButtons", 3 },
			{ "PvpChargerBase.hololliumOnImages", 5 },
			{ "PvpTopSongSelectManager.selectedLevelSprites", 5 },
			{ "PvpTopSongSelectManager.scopeTweens", 1 },
			{ "PerforMatchTopBonus.audienceSprites", 2 },
			{ "PerforMatchTopBonus.pointUpSprites", 2 },
			{ "PerforMatchTopBonus.itemSprites", 2 },
			{ "PerforMatchTopBonus.pointUpRateSprites", 3 },
			{ "PerforMatchRankPanel.rankInfos", 3 },
			{ "PerforMatchRankPanel.points", 3 },
			{ "PerforMatchTeamSelectManager.typeButtons", 3 },
			{ "PerforMatchAttackSelectManager.unitIcons", 3 },
			{ "AttackSelectScrollList", Node<AttackSelectNode>() },
			{ "AttackSelectNode.rivalFrames", 3 },
			{ "AttackSelectNode", (Action<Component>)(c => (c.GetComponents<Button>().FirstOrDefault() ?? c.gameObject.AddComponent<Button>()).onClick.AddListener(((AttackSelectNode)c).OnTap)) },
			{ "AttackSelectNode.iconFrameColors", 4 },
			{ "AttackSelectNode.rankNums", 4 },
			{ "PerforMatchTopMenu.panelButtons", 4 },
			{ "Prefabs/List/AttackLog", List(typeof(AttackLogScrollList), typeof(AttackLogNode)) },
			{ "Prefabs/List/TeamBattleItem", List(typeof(ItemScrollList), typeof(TeamBattleItemNode)) },
			{ "PerforMatchTopMenu", (Action<Component>)(c => { Panels(c, "panels", typeof(PerforMatchStatusPanel), typeof(PerforMatchItemPanel), typeof(PerforMatchLogPanel), typeof(PerforMatchRankPanel));
				((PerforMatchTopBase[])Get(c, "panels")).ToList().ForEach(p => p.transform.SetParent(c.transform.parent, false)); }) },
			{ "PerforMatchBattleUnitPanel.unitGroups", 3 },
			{ "PerforMatchBattleManager.playerUnitPanel", Parts<PerforMatchBattleManager>("manager") },
			{ "PerforMatchBattleManager.rivalUnitPanel", Parts<PerforMatchBattleManager>("manager") },
			{ "PerforMatchBattleManager.vsLogoBlinkBase", (Action<Component>)Blinker },
			{ "PerforMatchBattleAnimation.vsLogoBlink", (Action<Component>)Blinker },
			{ "PerforMatchBattleBeginningPhase.ssTitles", 3 },
			{ "PerforMatchBattleCutInPhase.ssCutins", 3 },
			{ "PerforMatchBattleVSPhase.playerCardName", 3 },
			{ "PerforMatchBattleVSPhase.rivalCardName", 3 },
			{ "PerforMatchBattleEndPhase.playerCardName", 3 },
			{ "PerforMatchBattleEndPhase.rivalCardName", 3 },
			{ "PerforMatchBattleAnimationManager.header", Parts<PerforMatchBattleAnimationManager>("manager") },
			{ "PerforMatchBattleAnimationManager", (Action<Component>)(c => Panels(c, "battlePhaseList", typeof(PerforMatchBattleBeginningPhase), typeof(PerforMatchBattleVSPhase), typeof(PerforMatchBattleCutInPhase), typeof(PerforMatchBattleEndPhase))) },
			{ "PerforMatchBattleResultManager.tapToNext", (Action<Component>)(c => TapPanel(c, c.transform.parent.GetComponent<PerforMatchBattleResultManager>().OnTapNext)) },
			{ "PerforMatchBattleResultScore", (Action<Component>)(c => { Signs(c, "getTeamPoint", "+"); Signs(c, "attackTeamPoint", "-"); }) },
			{ "PerforMatchBattleManager.spyConey", (Action<Component>)(c => Set(c, "rivalPanel", Get(c.GetComponentInParent<PerforMatchBattleManager>(), "rivalUnitPanel"))) },
			{ "PerforMatchBattleManager.startAnimation", (Action<Component>)(c => { var m = c.GetComponentInParent<PerforMatchBattleManager>(); Set(c, "playerPanel", Get(m, "playerUnitPanel")); Set(c, "rivalPanel", Get(m, "rivalUnitPanel")); }) },
			{ "PerforMatchBattleCard.longTapController", (Action<Component>)(c => ((LongTapController)c).OnLongTap = new UnityEvent()) },
			{ "PerforMatchBattleGroup.UnitCards", 3 },
			{ "PerforMatchBattleCard.frameSprites", 12 },
			{ "PerforMatchBattleCard.selectNumSprites", 3 },
			{ "PerforMatchBattleHeader.ssRound", 3 },
			{ "PerforMatchBattleStatus.normalString", 2 },
			{ "PerforMatchBattleStatus.comboString", 2 },
			{ "PerforMatchBattleStatus.comboImage", 2 },
			{ "PerforMatchBattleAnimation.playerCards", 3 },
			{ "PerforMatchBattleAnimation.rivalCards", 3 },
			{ "PerforMatchUnitCard.frameSprites", 12 },
			{ "PerforMatchBattleResultRewardEp.rewards", 3 },
			{ "PerforMatchBattleResultRewardSw.rewards", 3 },
			{ "TapButton", (Action<Component>)(c => Animations(c, "leftDeactive", "leftActive", "rightDeactive", "rightActive")) },
			{ "HitItem.evaluationDFData", 6 },
			{ "HitItem.evaluationEXData", 6 },

			// Cards: units, lessons, item produce, sell, roster, card detail

			// The menu's screens

			// The tutorial

		};

		// A scroll list's node base, carrying the node class the list casts it to.
		static Action<Component> Node<T>() where T : Component
		{
			return c => ((RectTransform)c.GetType().BaseType.GetField("nodeBase", All).GetValue(c)).gameObject.AddComponent<T>();
		}

		// An array of inspector structs or classes, each holding an array (of blank sprites, or of empty slots).
		static Array Rows(Component owner, string field, string inner, int count, int length)
		{
			var type = owner.GetType().GetField(field, All).FieldType.GetElementType();
			var rows = Array.CreateInstance(type, count);
			for (int i = 0; i < count; i++)
			{
				var row = Activator.CreateInstance(type);
				var slots = Array.CreateInstance(type.GetField(inner).FieldType.GetElementType(), length);
				for (int k = 0; k < length && slots is Sprite[]; k++)
				{
					slots.SetValue(Blank(field + i + "_" + k), k);
				}
				type.GetField(inner).SetValue(row, slots);
				rows.SetValue(row, i);
			}
			return rows;
		}

		// The intimacy page: its show tween starts the gauges; the first gauge's end shows the reward popups.
		static void Intimate(LiveStageResultIntimate page)
		{
			page.gameObject.AddComponent<FrameTween>().OnShowFinish.AddListener(page.StartAnimation);
			((UnityEvent)Get(((IntimateItem[])Get(page, "items"))[0], "onFinish")).AddListener(page.ShowPopup);
		}

		// A list prefab (as main's table has it): its scroll rect, scroll bar, and the content's scroll list whose node base carries the node class.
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

		// One child of each listed class for an array or list of an abstract class (a part's field of its owner's class: the owner).
		static void Panels(Component owner, string field, params Type[] types)
		{
			var type = owner.GetType().GetField(field, All).FieldType;
			var parts = Array.CreateInstance(type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0], types.Length);
			for (int i = 0; i < types.Length; i++)
			{
				var go = new GameObject(types[i].Name);
				go.SetActive(false);
				go.transform.SetParent(owner.transform, false);
				var part = go.AddComponent(types[i]);
				foreach (var f in types[i].GetFields(All).Concat(types[i].BaseType.GetFields(All)).Where(f => f.FieldType == owner.GetType()))
				{
					f.SetValue(part, owner);
				}
				go.SetActive(true);
				parts.SetValue(part, i);
			}
			Set(owner, field, type.IsArray ? parts : Activator.CreateInstance(type, parts));
		}

		// An option row's buttons.
		static void OptionButtons(Component row, int count)
		{
			Set(row, "buttons", Enumerable.Range(0, count).Select(i => Child(row, "buttons" + i, typeof(CanvasButton)).GetComponent<CanvasButton>()).ToArray());
		}

		// The sign glyphs of a digit string that shows signed numbers.
		static void Signs(Component owner, string field, string signs)
		{
			Set((Component)Get(owner, field), "customSprites", signs.Select(k => new CharSpritePair { Key = k, Sprite = Blank(k.ToString()) }).ToArray());
		}

		// A blinker whose base image is its own (the code tweens that object and calls the blinker there).
		static void Blinker(Component blinker)
		{
			Set(blinker, "baseImage", blinker.gameObject.AddComponent<Image>());
		}

		// A blinking tap prompt on its own hidden panel, which takes the tap.
		static void TapPanel(Component prompt, UnityAction onTap)
		{
			Blinker(prompt);
			var panel = Child(prompt.transform.parent, prompt.name + "Panel", typeof(Button));
			prompt.transform.SetParent(panel.transform, false);
			panel.GetComponent<Button>().onClick.AddListener(onTap);
			panel.SetActive(false);
		}

		// Blank animations in a part's inspector arrays (the code reads their frame rate).
		static void Animations(Component owner, params string[] fields)
		{
			foreach (var field in fields)
			{
				var animations = (SsAnimation[])Get(owner, field);
				for (int i = 0; i < animations.Length; i++)
				{
					animations[i] = new SsAnimation();
				}
			}
		}

		// A scene's part, given its manager and the manager's parts that its fields name (the scene file's references).
		static Action<Component> Parts<T>(params string[] fields) where T : Component
		{
			return c =>
			{
				var manager = c.GetComponentInParent<T>();
				foreach (var field in fields)
				{
					Set(c, field, c.GetType().GetField(field, All).FieldType == typeof(T) ? manager : Get(manager, field));
				}
			};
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
