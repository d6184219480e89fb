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
			{ "UnitButton", (Action<Component>)(c => Click(c, ((UnitButton)c).OnClick)) },
			{ "ImageString.sprites", 10 },
			{ "ImageString", (Action<Component>)(c => Set(c, "customSprites", "/ ".Select(k => new CharSpritePair { Key = k, Sprite = Blank(k.ToString()) }).ToArray())) },
			{ "MyPageStatus.coin", (Action<Component>)(c => c.gameObject.AddComponent<Button>()) },
			{ "MyPageStatus.charismaGauge", (Action<Component>)(c => Set(c, "type", GaugeManager.Type.Charisma)) },
			{ "GaugeManager", (Action<Component>)(c => ((Button)Get(c, "buttonParent")).onClick.AddListener(((GaugeManager)c).SetStatusShortagePopup)) },
			{ "MyPageMenu.buttons", 15 },
			{ "PopupLoginBonus.iconList", 7 },
			{ "Prefabs/Popup/Parts/Inherit", Children("input", 2, true, typeof(InputFieldEvent)) },
			{ "Prefabs/Popup/Parts/Button", (Action<GameObject>)(p => { Child(p.transform, "button1", typeof(CanvasButton)); Child(p.transform, "button2", typeof(CanvasButton)); }) },
			{ "Prefabs/Popup/NewInformation", Children("information", 6, false, typeof(Button)) },
			{ "MyPageLayoutManager.informationTrans", (Action<Component>)(c => Child(c, "Child")) },
			// Scout, bosses, battles, raid
			{ "UnitCity.labelAnimations", 6 },
			{ "MapManager", (Action<Component>)(c => Hide(c, "cityBase")) },
			{ "MapButtons", (Action<Component>)(c => Hide(c, "bossButton", "legendButton", "eventButton", "moveAreaButton")) },
			{ "Prefabs/Popup/AreaList", (Action<GameObject>)(p => { Back(p); Children("areas", 1, false, typeof(AreaListManager))(p); Children("legends", 1, false, typeof(LegendListManager))(p); }) },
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
			{ "StatusGauges.charismaGauge", (Action<Component>)(c => Set(c, "type", GaugeManager.Type.Charisma)) },
			{ "UserBattleEnemySelectManager", (Action<Component>)(c => ((Component)Get(c, "statusGauges")).name = "UserStatusGauges") },
			{ "Prefabs/List/CollectEnemy", List(typeof(CollectEnemyScrollList), typeof(CollectEnemyNode)) },
			{ "Prefabs/List/BattleLog", List(typeof(BattleLogScrollList), typeof(BattleLogNode)) },
			{ "Prefabs/List/PopupItem", List(typeof(PopupItemScrollList), typeof(PopupItemNode)) },

			// The story-clear share: My Page's raid icon
			{ "MyPageManager.bossIcon", (Action<Component>)Blinker },

			// Lives, calibration, PvP, team battle
			{ "LiveStageSubSceneBase.songTypeSprites", 6 },
			{ "LiveStageSubSceneBase.songDifficultySprites", 6 },
			{ "SongSelectManager.difficultyButtons", 3 },
			{ "SongSelectManager.categorySprites", 2 },
			{ "SongSelectManager.categoryOnSprites", 2 },
			{ "ChartNode.icons", 3 },
			{ "ChartNode", (Action<Component>)(c => { Set(c, "iconSprites", Rows(c, "iconSprites", "Rank", 4, 8)); ((ChartNode)c).Button.onClick.AddListener(((ChartNode)c).OnTap); }) },
			{ "GuestScrollList", Node(typeof(GuestListNode)) },
			{ "GuestListNode", (Action<Component>)(c => LongPress(((Component)Get(c, "self")).gameObject, ((GuestListNode)c).OnLongTap)) },
			{ "SongSelectInfo.typeSprites", 6 },
			{ "SongSelectInfo.stars", 5 },
			{ "LiveStageUnitSelectManager.unitSprites", 10 },
			{ "LiveStageUnitSelectManager", (Action<Component>)(c => { ((Button)Get(c, "start")).onClick.AddListener(((LiveStageUnitSelectManager)c).OnTapStart);
				LongPress(Child(c, "guest"), ((LiveStageUnitSelectManager)c).OnGuestLongTap); }) },
			{ "UnitNode.icons", 9 },
			{ "LiveStageIcon.frameSprites", 12 },
			{ "LiveStageIcon.frameOnSprites", 12 },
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
			{ "PvpPreLiveHololliumPanel.hololliumButtons[]", (Action<Component>)(c => ((Button)c).interactable = false) },
			{ "PvpPreLiveHololliumPanel.hololliumScripts", 5 },
			{ "PvpPreLiveHololliumPanel.scoreUpSprites", 5 },
			{ "PvpPrePanel.showAnimations", 1 },
			{ "PvpResultMark.effects", 2 },
			{ "PvpResultManager.tapToNext", (Action<Component>)(c => TapPanel(c, c.transform.parent.GetComponent<PvpResultManager>().OnTapNext)) },
			{ "PvpResultEvent.rankSprites", 10 },
			{ "PvpResultEvent.rewards", 3 },
			{ "PvpResultScore.enemyPanel", (Action<Component>)(c => Set(c, "type", PvpResultPanel.Type.Enemy)) },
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
			{ "AttackSelectScrollList", Node(typeof(AttackSelectNode)) },
			{ "AttackSelectNode.rivalFrames", 3 },
			{ "AttackSelectNode", (Action<Component>)(c => (c.GetComponents<Button>().FirstOrDefault() ?? c.gameObject.AddComponent<Button>()).onClick.AddListener(((AttackSelectNode)c).OnTap)) },
			{ "AttackSelectNode.iconFrameColors", 4 },
			{ "AttackSelectNode.rankNums", 4 },
			{ "PerforMatchTopMenu.panelButtons", 4 },
			{ "PerforMatchTopMenuAnimation.backGrounds", 2 },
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
			{ "UnitSelectScrollList", Node(typeof(UnitSelectNode)) },
			{ "UnitSelectNode.cardImages", 3 },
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
			{ "GroupLessonResultManager.cardContainer", (Action<Component>)(c => { Children("card", 30, false, typeof(SsSprite))(c.gameObject); foreach (Transform card in c.transform) Anim(100, 1)(card.GetComponent<SsSprite>()); }) },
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
			{ "BannerNode.pickupImage", (Action<Component>)(c => ((Image)c).enabled = false) },
			{ "ComboBox", (Action<Component>)(c => { Set(c, "sprites", Enum.GetNames(typeof(ComboType)).Select(Blank).ToArray()); ((Button)Get(c, "button")).onClick.AddListener(((ComboBox)c).OnClick); }) },
			{ "SortPopupManager.nodeBase", (Action<Component>)(c => Child(c, "label", typeof(Text))) },

			// The menu's screens
			{ "GachaManager", (Action<Component>)(c => Template(c, "listBase", typeof(GachaMenuNode))) },
			{ "StatusBar.items", 4 },
			{ "StatusBar.splitters", 3 },
			{ "Prefabs/List/CoinPurchase", List(typeof(CoinPurchaseScrollList), typeof(CoinPurchaseNode)) },
			{ "ShopManager.tabManager", Tabs(3) },
			{ "ItemManager.tabManager", Tabs(3) },
			{ "FriendManager.tabManager", Tabs(3) },
			{ "CommonCommentLogManager.tabManager", Tabs(2) },
			{ "ShopSelectQuantityManager.shopListManager", (Action<Component>)(c => Owner(c, "shopSelectQuantityManager", "strBar", "StaBar")) },
			{ "Prefabs/List/Item", List(typeof(ItemScrollList), typeof(ItemNode)) },
			{ "Prefabs/List/Present", List(typeof(PresentScrollList), typeof(PresentNode)) },
			{ "Prefabs/List/Friend", List(typeof(FriendScrollList), typeof(FriendNode)) },
			{ "Prefabs/List/CommentLog", List(typeof(CommentLogScrollList), typeof(CommentLogNode)) },
			{ "Prefabs/List/Shop", List(typeof(ShopScrollList), typeof(ShopNode)) },
			{ "LimitedShopManager", (Action<Component>)(c => Template(c, "listBase", typeof(LimitedShopMenuNode))) },
			{ "LimitedShopTimer.unitSprites", 4 },
			{ "GachaLikeSceneBase.banner", (Action<Component>)(c => c.gameObject.AddComponent<RawImage>()) },
			{ "Prefabs/List/Scenario", List(typeof(ScenarioScrollList), typeof(ScenarioNode)) },
			{ "Prefabs/List/Episode", List(typeof(EpisodeScrollList), typeof(EpisodeNode)) },
			{ "AdvControlButtonManager.buttons", 4 },
			{ "AdvLogScrollView.scrollRect", (Action<Component>)(c => ((ScrollRect)c).verticalScrollbar = Child(c, "Bar", typeof(Scrollbar)).GetComponent<Scrollbar>()) },
			{ "CreditManager.images", 2 },

			// The tutorial
			{ "TutorialPointerManager", (Action<Component>)(c => Hide(c, "tween")) },
			{ "TutorialSceneManager", (Action<Component>)(c => ((Component)Get(c, "inputNameManager")).gameObject.SetActive(false)) },
			{ "SelectTypeManager.typeSprites", 6 },
			{ "SelectTypeWindow.typeUnits", 6 },
			{ "AdvControlButtonManager.spriteStateSets", 3 },
			// The scout tutorial, the status allocation and the boss preparation's unit frame
			{ "ScoutAnimationOrderManager", (Action<Component>)(c => ScoutTutorial(c)) },
			{ "StatusAllocationManager", (Action<Component>)(c => StatusTutorial(c)) },
			{ "PreBossManager.tutorialManager", (Action<Component>)(c => Link(c, "selectUnitButton", ((Component)Get((Component)Get(c.transform.parent.GetComponent<PreBossManager>(), "unitChangeFrame"), "button")).GetComponent<Button>())) },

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
				return c => Link(c, "longTapController", LongPress(c.gameObject, () => c.gameObject.SendMessage("OnLongTap")));
			}
		}

		// A long-tap controller on the object (the inspector's), calling the given method.
		static LongTapController LongPress(GameObject on, UnityAction call)
		{
			var press = on.GetComponents<LongTapController>().FirstOrDefault() ?? on.AddComponent<LongTapController>();
			press.OnLongTap = new UnityEvent();
			press.OnLongTap.AddListener(call);
			return press;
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

		// The edit screen's image of a dragged card: one for all nine slots, aimed at them, telling the common part. The
		// slots sit apart: the three groups side by side in the upper half, each group's three cards in a row.
		static void Dragging(Component manager)
		{
			var image = Child(manager, "draggingImage", typeof(DraggingImage)).GetComponent<DraggingImage>();
			var slots = ((Component)Get(manager, "info")).GetComponentsInChildren<UnitEditCardBase>(true);
			foreach (var slot in slots) Link(slot, "draggingImage", image);
			for (int i = 0; i < slots.Length; i++)
			{
				slots[i].transform.localPosition = new Vector3(110 * (i % 3 - 1), 0, 0);
				slots[i].transform.parent.localPosition = new Vector3(330 * (i / 3 - 1), 120, 0);
			}
			Field(image, "targets").SetValue(image, slots);
			Link(image, "manager", (Component)Get(manager, "common"));
		}

		// Pairs of a field and the part it links to.
		static void Links(object owner, params object[] pairs)
		{
			for (int i = 0; i < pairs.Length; i += 2) Link((Component)owner, (string)pairs[i], (Component)pairs[i + 1]);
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
				EngineLoop.FillPlaceholders(phase);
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

		// The scout's one tutorial hook, on the scout button (its arrow's first target), pointing next at the scout's next
		// button; both sit apart (not for the fever's blank presentation).
		static void ScoutTutorial(Component anim)
		{
			var scout = anim.GetComponents<ScoutManager>().FirstOrDefault();
			if (scout == null) return;
			var screen = (Component)Get(scout, "scoutScreen");
			var button = screen.transform.Find("scoutButton");
			button.localPosition = new Vector3(0, -250, 0);
			var hook = button.gameObject.AddComponent<ScoutTutorialManager>();
			Link(scout, "scoutTutorialManager", hook);
			Link(screen, "scoutTutorialManager", hook);
			var next = (GameObject)Get(anim, "nextButton");
			Set(hook, "nextButton", next);
			next.transform.localPosition = new Vector3(200, -400, 0);
		}

		// The status allocation's arrow points at the stamina panel's allocate-all button; it and the decide button sit apart.
		static void StatusTutorial(Component c)
		{
			var all = (Component)Get((Component)Get((Component)Get(c, "statusAllocatePanel"), "staminaAllocatePanel"), "allocateAllButton");
			all.transform.localPosition = new Vector3(150, -200, 0);
			Set((Component)Get(c, "statusAllocationTutorial"), "allocateAllButton", all.gameObject);
			((Component)Get(c, "buttonGroupManager")).transform.localPosition = new Vector3(0, -450, 0);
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

		// A listener the inspector sets on the object's Button.
		static void Click(Component c, UnityAction call)
		{
			var button = c.GetComponent<Button>() ?? c.gameObject.AddComponent<Button>();
			button.onClick.AddListener(call);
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

		// A prefab's children that the code collects: count of them, named and numbered, shown or hidden.
		static Action<GameObject> Children(string name, int count, bool shown, params Type[] with)
		{
			return prefab =>
			{
				for (int i = 0; i < count; i++)
				{
					Child(prefab.transform, name + i, with).SetActive(shown);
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
