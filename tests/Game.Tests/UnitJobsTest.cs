// Jobs J36-J38: the team-battle event, units (main unit, member edit) and the lesson hub, run through the game's
// own scenes, requests and Player. Screens without a prefab here get the parts the job needs, built bare.
using System;
using System.Linq;
using Donuts.Network;
using NetworkModel;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

static class Parts
{
	public static T Add<T>(string name, Transform parent = null) where T : Component
	{
		var go = new GameObject(name);
		go.AddComponent<RectTransform>();
		if (parent != null) go.transform.SetParent(parent, false);
		return go.GetComponent<T>() ?? go.AddComponent<T>();
	}

	/// <summary>A prefab the game instantiates by path, with its component and serialized parts.</summary>
	public static void Prefab<T>(string path, Action<T> wire) where T : Component
	{
		var go = new GameObject(path);
		go.SetActive(false);
		go.AddComponent<RectTransform>();
		wire(go.AddComponent<T>());
		go.SetActive(true);
		EngineLoop.RegisterAsset("Prefabs/" + path, go);
	}
}

public class J36_TeamBattleTest
{
	static void Shown<T>() where T : Component
	{
		Assert.True(Host.RunUntil(() => Object.FindObjectOfType<T>() != null && Host.Loaded(), 30), Host.Log());
		Host.RunFrames(30);
	}

	// Through the start's table: the entry keeps teambattle/main in the session and, the event open and entered,
	// leads to the top; the top's next step lists opponents (teambattle/attack/list); one chosen, the battle screen's
	// teambattle/preparation keeps the rival; three cards chosen, teambattle/fight is sent, the rounds replay, the result pages.
	[Fact]
	public void EntryTopOpponentOrderOfThreeCardsAndReplay()
	{
		Host.Login();
		Host.Open<PerforMatchEntryManager>(SubScene.PerforMatchEntry);
		var main = Jobs.Player.GetSession<ResTeamBattleMain>(SessionKey.PerforMatchCommonData);
		Assert.Equal((4L, 1L), (main.eventStatus, main.teamBattleUserStatus.team));
		BootHost.Program.Tap("PerforMatchEntry/startButton");
		Shown<PerforMatchTopManager>();
		BootHost.Program.Tap("PerforMatchTop/nextButton");
		Shown<PerforMatchAttackSelectManager>();
		Assert.True(Host.RunUntil(() => GameObject.Find("AttackSelect/0") != null), Host.Log());
		BootHost.Program.Tap("AttackSelect/0");
		Assert.True(Host.RunUntil(() => GameObject.Find("Button(Clone)/button0") != null), Host.Log());
		J09_OptionTest.Click("Button(Clone)/button0");

		Shown<PerforMatchBattleManager>();
		Assert.Contains("rivalId=2001&", Play.Query("teambattle/preparation"));
		Assert.Equal(1, Jobs.Player.GetSession<ResTeamBattlePreparation>(SessionKey.PerforMatchRival).battleId);
		Host.RunFrames(150);
		foreach (var card in new[] { "UnitCards0/button 1", "UnitCards1/button 1", "UnitCards2/button 1" }) BootHost.Program.Tap(card);
		BootHost.Program.Tap("startBtn");
		Shown<PerforMatchBattleAnimationManager>();
		Assert.Contains("battleId=1&", Play.Query("teambattle/fight"));
		// a tap skips the replay; the battle is over, so teambattle/result and its pages, then the top
		EngineLoop.SetTouches(new Touch { position = new Vector2(500, 300), phase = TouchPhase.Began });
		Host.RunFrames(1);
		EngineLoop.SetTouches();
		Shown<PerforMatchBattleResultManager>();
		Assert.Contains("battleId=1&", Play.Query("teambattle/result"));
		for (int i = 0; i < 2; i++)
		{
			Assert.True(Host.RunUntil(() => GameObject.Find("tapToNextPanel") != null), Host.Log());
			BootHost.Program.Tap("tapToNextPanel");
		}
		Assert.True(Host.RunUntil(() => Object.FindObjectOfType<PerforMatchTopManager>() != null), Host.Log());
		Play.Clean();
	}

	// The team choice sends teambattle/team/select and goes back to the entry.
	[Fact]
	public void TeamSelectSendsTheTeamAndGoesBack()
	{
		Host.Login();
		Host.Open<PerforMatchEntryManager>(SubScene.PerforMatchEntry);
		var select = Host.Open<PerforMatchTeamSelectManager>(SubScene.PerforMatchTeamSelect);
		Host.Call(select, "connectTeamSelect", 2L);
		Assert.True(Jobs.Loaded(SubScene.PerforMatchEntry), Host.Log());
		Assert.Contains("selectTeam=2", Play.Query("teambattle/team/select"));
	}
}

public class J37_UnitTest
{
	// UnitEditInfo as the edit screen holds it: three groups of three card slots and the three totals.
	static UnitEditInfo Info()
	{
		var root = new GameObject("info");
		root.SetActive(false);
		var info = root.AddComponent<UnitEditInfo>();
		foreach (var f in new[] { "hp", "atk", "cp" }) Host.Set(info, f, Parts.Add<Text>(f, root.transform));
		Host.Set(info, "groups", Enumerable.Range(0, 3).Select(g =>
		{
			var group = Parts.Add<UnitEditGroup>("group" + g, root.transform);
			group.Cards = Enumerable.Range(0, 3).Select(i =>
			{
				var card = Parts.Add<UnitEditGroupCard>("card" + i, group.transform);
				Host.Set(card, "myImage", card.gameObject.AddComponent<RawImage>());
				return (UnitEditCardBase)card;
			}).ToArray();
			return group;
		}).ToArray());
		root.SetActive(true);
		return info;
	}

	[Fact]
	public void MainUnitChangeThenEditAutoFillsWithinCostAndSaves()
	{
		Host.Login();
		var units = Jobs.Player.UserUnitList;
		// the change list sends unit/main; the unit becomes main and first
		var list = Parts.Add<UnitSelectListManager>("list");
		Host.Set(list, "ListType", UnitSelectListManager.Type.Change);
		var decided = false;
		Host.Set(list, "onDecide", (Action)(() => decided = true));
		list.OnTap(units[1]);
		Assert.True(Host.RunUntil(() => decided), Host.Log());
		Assert.Equal(new long[] { 2, 1 }, Jobs.Player.UserUnitList.Select(u => u.userUnitId));
		Assert.Equal(new[] { true, false }, Jobs.Player.UserUnitList.Select(u => u.mainUnitFlg));

		// the select list opens the edit screen with the tapped unit (its card list and buttons are not here)
		Host.Set(list, "ListType", UnitSelectListManager.Type.Select);
		list.OnTap(units[0]);
		Assert.True(Host.RunUntil(() => Object.FindObjectOfType<UnitEditManager>() != null), Host.Log());
		var manager = Object.FindObjectOfType<UnitEditManager>();
		Host.RunFrames(10);
		Assert.Same(units[0], Host.Get(manager, "unit"));

		// unit 1: cards 1-5 at cost 5 = 25 over charisma 20; auto edit takes the strongest cards within it
		var info = Info();
		info.Initialize(units[0]);
		info.UpdateNumber();
		Assert.Equal((650L, 550L), (info.TotalHP, info.TotalAtk));
		Assert.Equal("<color=red>25</color>/20", ((Text)Host.Get(info, "cp")).text);
		Assert.Equal(MessageID.UnitEditErrorCostOver, info.CheckError());
		var common = Parts.Add<UnitEditCommonPart>("common");
		Host.Set(common, "info", info);
		Host.Set(common, "allCards", Jobs.Player.UserCardList.ToList());
		common.OnTapAutoEdit();
		Assert.Equal(new long[] { 0, 5, 4, 3, 2, 0, 0, 0, 0, 0 }, info.GetCardIds());
		Assert.Equal("20/20", ((Text)Host.Get(info, "cp")).text);
		Assert.Equal(MessageID.None, info.CheckError());

		// decide sends unit/edit; the reply replaces the unit and drops lesson picks that use its cards
		Jobs.Player.SetSession(SessionKey.SpecialLessonBase, 3L);
		Jobs.Player.SetSession(SessionKey.SpecialLessonPartner, 1L);
		Host.Set(manager, "info", info);
		Host.Set(manager, "decideButton", Parts.Add<CommandButton>("decide"));
		Host.ClearLog();
		Host.Call(manager, "onTapDecide");
		Assert.True(Host.RunUntil(() => !Jobs.Player.UserUnitList.Contains(units[0])), Host.Log());
		var saved = Jobs.Player.UserUnitList.First(u => u.userUnitId == 1);
		Assert.Equal(new long[] { 5, 4, 3, 2 }, saved.ActiveList.Select(c => c.userCardId));
		Assert.Equal(0L, Jobs.Player.GetSession(SessionKey.SpecialLessonBase, 0L));
		Assert.Equal(1L, Jobs.Player.GetSession(SessionKey.SpecialLessonPartner, 0L));
	}

	// The checks in order: no leader first, then cost, then (tutorial only) fewer than two cards; totals of
	// empty slots are zero and the leader is group 1 position 1.
	[Fact]
	public void UnitChecksAndTotals()
	{
		Host.Login();
		var info = Info();
		var cards = Jobs.Player.UserCardList;
		info.SetCards(new UserCard[] { null }.Concat(cards).ToList());   // also over cost: the leader check comes first
		info.UpdateNumber();
		Assert.Equal(MessageID.UnitEditErrorNoLeader, info.CheckError());
		info.SetCards(cards.ToList());
		info.UpdateNumber();
		Assert.Equal(MessageID.UnitEditErrorCostOver, info.CheckError());
		info.SetCards(new[] { cards[0] }.ToList());
		info.UpdateNumber();
		Assert.Equal(MessageID.None, info.CheckError());
		Assert.Equal((110L, 90L), (info.TotalHP, info.TotalAtk));
		TutorialManager.Instance.UpdateState(Frame.Tutorial(true, 20));   // the tutorial wants two cards
		Assert.Equal(MessageID.UnitEditErrorAtTutorial, info.CheckError());
		info.SetCards(new[] { cards[0], cards[1] }.ToList());
		Assert.Equal(MessageID.None, info.CheckError());
		Frame.EndTutorialState();

		var unit = Jobs.Player.UserUnitList.First(u => u.userUnitId == 2);   // defence unit: fixed id '6'
		Assert.Equal(('6', 1L, 360L, 300L, 15L), (unit.UnitId, unit.GetLeader().userCardId, unit.GetTotalHP(), unit.GetTotalAtk(), unit.GetTotalCost()));
		Assert.Equal('1', Jobs.Player.UserUnitList.First(u => u.userUnitId == 1).UnitId);
	}
}

public class J38_LessonHubTest
{
	// The lesson hub as its scene file would hold it: a canvas, the banner carousel with its node and dot
	// templates; plus the message and status bar prefabs.
	static void Register()
	{
		Parts.Prefab<MessageBar>("Bars/MessageBar", m => Host.Set(m, "messageText", Parts.Add<Text>("text", m.transform)));
		Parts.Prefab<StatusBar>("Bars/StatusBar", s =>
		{
			Host.Set(s, "items", Enumerable.Range(0, 2).Select(i =>
			{
				var item = Parts.Add<StatusItem>("item" + i, s.transform);
				Host.Set(item, "label", Parts.Add<Text>("label", item.transform));
				Host.Set(item, "value", Parts.Add<Text>("value", item.transform));
				Host.Set(item, "layout", item.gameObject.AddComponent<LayoutElement>());
				return item;
			}).ToArray());
			Host.Set(s, "splitters", new[] { new GameObject("splitter") });
		});
		EngineLoop.RegisterScene("ProduceLesson", () =>
		{
			var root = new GameObject("ProduceLesson");
			root.SetActive(false);
			var manager = root.AddComponent<ProduceLessonManager>();
			Host.Set(manager, "subSceneCanvas", Parts.Add<Canvas>("canvas", root.transform));
			var banners = Parts.Add<BannerCarousel>("banners", root.transform);
			Host.Set(banners, "carousel", Parts.Add<Carousel>("carousel", banners.transform));
			var node = Parts.Add<BannerNode>("node", banners.transform);
			node.Button = node.gameObject.AddComponent<Button>();
			Host.Set(node, "image", Parts.Add<RawImage>("image", node.transform));
			Host.Set(node, "pickupImage", Parts.Add<Image>("pickup", node.transform));
			node.gameObject.SetActive(false);
			Host.Set(banners, "nodeBase", node);
			Host.Set(banners, "dotBase", Parts.Add<Image>("dot", Parts.Add<RectTransform>("dots", banners.transform)));
			Host.Set(banners, "leftArrow", new GameObject("left"));
			Host.Set(banners, "rightArrow", new GameObject("right"));
			Host.Set(manager, "carousel", banners);
			root.SetActive(true);
		});
	}

	[Fact]
	public void HubReopensRememberedBannerAndItsTapOpensTheLesson()
	{
		Host.Login();
		Register();
		Jobs.Player.SetSession(SessionKey.ProduceLesson, 2);
		var manager = Host.Open<ProduceLessonManager>(SubScene.ProduceLesson);
		var carousel = (Carousel)Host.Get(Host.Get(manager, "carousel"), "carousel");
		Assert.Equal(2, carousel.PickupIndex);
		Assert.Equal(MessageManager.GetMessage((MessageID)214), manager.GetComponentInChildren<MessageBar>().GetComponentInChildren<Text>().text);
		Assert.Equal(2, Jobs.Player.GetSession(SessionKey.ProduceLesson, 0));
		Assert.Empty(Host.Exceptions());

		carousel.PickupNode.Button.onClick.Invoke();
		Assert.True(Jobs.Loaded(SubScene.ItemProduceCardSelect), Host.Log());
	}
}
