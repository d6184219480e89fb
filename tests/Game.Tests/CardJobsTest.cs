// Jobs J39-J45: lessons, item produce, selling, roster, card detail and items, run through the game's own
// request and Player code (the screens' prefabs are not here: their lists and status bars do not build).
using System;
using System.Linq;
using System.Reflection;
using Donuts.Network;
using NetworkModel;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

static class Jobs
{
	public static Player Player { get { return Donuts.Common.SingletonBase<Player>.Instance; } }

	/// <summary>Loads a sub scene as the game does and runs until its manager has started (its prefab parts may fail).</summary>
	public static T Load<T>(SubScene scene, ISceneLoadParameter parameter = null) where T : Component
	{
		SceneManager.Instance.LoadSubScene(scene, parameter);
		Assert.True(Host.RunUntil(() => Object.FindObjectOfType<T>() != null), Host.Log());
		Host.RunFrames(20);
		return Object.FindObjectOfType<T>();
	}

	/// <summary>A request made and sent through ApiClient to the server stand-in, as the screens send it.</summary>
	public static T Send<T>(params IParamElement[] param) where T : BaseResponse
	{
		T result = null;
		var request = ApiClient.Instance.MakeRequest<T>(param);
		request.OnSuccess += r => result = r;
		ResourceManager.Instance.StartCoroutine(request.Connect());
		Assert.True(Host.RunUntil(() => result != null), Host.Log());
		return result;
	}

	public static UserCard Card(long userCardId)
	{
		return Player.UserCardList.FirstOrDefault(c => c.userCardId == userCardId);
	}

	/// <summary>A tap as the start makes it, then frames until any scene load it starts is done.</summary>
	public static void Tap(string name)
	{
		BootHost.Program.Tap(name);
		Host.RunFrames(5);
		Host.RunUntil(Host.Loaded, 5f);
		Host.RunFrames(40);
	}

	/// <summary>The texts of the active objects of that name that `screen` shows, in its order.</summary>
	public static string[] Texts(string name)
	{
		return EngineLoop.LiveObjects().Where(g => g.name == name && g.activeInHierarchy).SelectMany(g => g.GetComponents<UnityEngine.UI.Text>()).Select(t => t.text).Where(t => t != "").ToArray();
	}

	/// <summary>The lesson hub opened at its first banner, then banner N's screen: a side banner's first tap centres it, the second opens it.</summary>
	public static void Banner(int n)
	{
		Player.SetSession(SessionKey.ProduceLesson, 0);
		Tap("produceLesson");
		Tap("nodeBase(Clone)/Button " + n);
		if (n > 1) Tap("nodeBase(Clone)/Button " + n);
	}

	public static bool Loaded(SubScene scene)
	{
		return Host.RunUntil(() => GameObject.Find(scene.ToString()) != null);
	}
}

public class J39_GroupLessonTest
{
	// Base and partners picked from the card lists, the cost shown, the same-card warning accepted,
	// produce/group/result sent; the result shows before and after, the partners are gone.
	[Fact]
	public void LessonSendsBaseAndPartnersRemovesPartnersAndOpensResult()
	{
		Host.Login();
		Jobs.Banner(1);
		Jobs.Tap("idolPanel/button");
		Jobs.Tap("Card/0");   // the picked card: card 1
		Jobs.Tap("partnersPanel/button");
		for (int i = 0; i < 7; i++) Jobs.Tap("Card/" + i);   // only the three outside units take a check
		Assert.Equal(new[] { "3/30", "400", "10,000" }, Jobs.Texts("value"));
		Jobs.Tap("CommandButton(Clone) 3");
		Jobs.Tap("CommandButton(Clone) 3");
		Assert.Equal(MessageManager.GetMessage(MessageID.GroupLessonWarningContainsSpecialLessonAvailable), Jobs.Texts("Text").Last());
		Jobs.Tap("button1");
		Assert.True(Host.RunUntil(() => Jobs.Texts("lv.after").Length > 0), Host.Log());
		Assert.Equal(new[] { "1", "3", "110", "130" }, new[] { "lv.before", "lv.after", "hp.before", "hp.after" }.Select(n => Jobs.Texts(n)[0]));
		Assert.Equal(new long[] { 1, 2, 3, 4, 5 }, Jobs.Player.UserCardList.Select(c => c.userCardId));
		Assert.Equal(9700, Jobs.Player.UserStatus.money);
		Assert.Empty(Host.Exceptions());
	}

	[Fact]
	public void CostIsHundredTimesBaseLevelByPartnersPlusAveragePartnerLevel()
	{
		Host.Login();
		var manager = Jobs.Load<GroupLessonManager>(SubScene.GroupLesson);
		UserCard Level(long level) { var c = new UserCard(); Host.Set(c, "level", level); return c; }
		int Cost(UserCard b, params UserCard[] p) => (int)Host.Call(manager, "calculateCost", b, p);

		Assert.Equal(3700, Cost(Level(10), Level(5), Level(7), Level(9)));
		Assert.Equal(1100, Cost(Level(10), Level(1)));
		Assert.Equal(0, Cost(Level(10)));
		Assert.Equal(0, Cost(null, Level(5)));
	}
}

public class J40_SpecialLessonTest
{
	// Base and partner picked from their lists, player/card/check for the evolved card, the cost shown,
	// produce/special/result sent; back from the result, the new card's detail.
	[Fact]
	public void LessonConsumesPartnerUpdatesBaseAndOpensResult()
	{
		Host.Login();
		Jobs.Banner(2);
		Jobs.Tap("idolPanel/button");
		Jobs.Tap("Card/3");
		Jobs.Tap("Card/3");   // card 12 (card id 2)
		Jobs.Tap("partnerPanel/button");
		Jobs.Tap("Card/1");
		Jobs.Tap("Card/1");   // card 11 (card id 1): 2 + 1 evolve into card id 3
		Assert.Equal(new[] { "8/100", "500", "10,000" }, Jobs.Texts("value"));
		Jobs.Tap("CommandButton(Clone) 3");
		Jobs.Tap("button1");
		Assert.True(Host.RunUntil(() => Object.FindObjectOfType<SpecialLessonResultManager>() != null), Host.Log());
		Host.RunFrames(10);
		EngineLoop.SetTouches(new Touch { phase = TouchPhase.Began });
		Assert.True(Host.RunUntil(() => Jobs.Texts("type").Contains("Model")), Host.Log());
		Assert.Null(Jobs.Card(11));
		Assert.Equal((3L, 130L), (Jobs.Card(12).cardId, Jobs.Card(12).hp));
		Assert.Equal(9500, Jobs.Player.UserStatus.money);
		Assert.Empty(Host.Exceptions());
	}
}

public class J41_ItemProduceTest
{
	// A card with skill potential, its type's item and a count, produce/item/result; the potential and the
	// item count take the answer, the result plays, and back shows the card's potential tab.
	[Fact]
	public void ProduceWritesPotentialAndItemCountAndOpensResult()
	{
		Host.Login();
		Jobs.Banner(3);
		Jobs.Tap("Card/0");   // card 5, the only one above rarity 1 with potential
		Assert.Equal(new[] { "Dance lesson A", "5" }, new[] { Jobs.Texts("itemKindText")[0], Jobs.Texts("itemNum")[0] });
		Jobs.Tap("items0/button");
		Jobs.Tap("plusButton");
		Jobs.Tap("button1");
		Assert.Equal(("5", "3"), (Jobs.Texts("before")[0], Jobs.Texts("after")[0]));
		Jobs.Tap("button1");
		Assert.True(Host.RunUntil(() => Object.FindObjectOfType<ItemProduceResultManager>() != null), Host.Log());
		Assert.Equal(20, Jobs.Player.GetUserCardPotentialByGroup(5).potentialList.First(p => p.cardTypeId == 5).potential);
		Assert.Equal(3, Jobs.Player.UserItemList.First(i => i.itemId == 22).itemNum);
		Host.RunFrames(10);
		EngineLoop.SetTouches(new Touch { phase = TouchPhase.Began });
		Assert.True(Host.RunUntil(() => Jobs.Texts("itemNum").FirstOrDefault() == "3" && Jobs.Texts("leaderSkillName").Length > 0), Host.Log());
		Assert.Empty(Host.Exceptions());
	}
}

public class J42_SellCardsTest
{
	// Cards outside units checked in the list, the total price shown and confirmed, produce/sales/result sent;
	// the sold cards leave the list.
	[Fact]
	public void SellRemovesCardsAndTakesServerStatus()
	{
		Host.Login();
		Jobs.Banner(4);
		for (int i = 0; i < 8; i++) Jobs.Tap("Card/" + i);
		Assert.Equal(new[] { "8/100", "3/30", "330" }, Jobs.Texts("value"));
		Jobs.Tap("CommandButton(Clone) 3");
		Assert.Equal(("10,000", "10,330"), (Jobs.Texts("before")[0], Jobs.Texts("after")[0]));
		Jobs.Tap("button1");
		Assert.Equal(new long[] { 1, 2, 3, 4, 5 }, Jobs.Player.UserCardList.Select(c => c.userCardId));
		Assert.Equal(new[] { "5/100", "0/30", "0" }, Jobs.Texts("value"));
		Assert.Equal(10330, Jobs.Player.UserStatus.money);
		Assert.Empty(Host.Exceptions());
	}

	[Fact]
	public void PriceFollowsServerSellTableOrRarityBase()
	{
		Host.Login();
		var card = Jobs.Card(1);
		Host.Set(card, "level", 10L);
		// the login's sell table: rarity value x (param 0 + param 1 x level) / 1000
		Assert.Equal(100 * (1000 + 100 * 10) / 1000, card.GetPrice());
		// without a server table: the rarity's base price scaled by level
		var sell = Jobs.Player.UserCardSell;
		Host.Set(Jobs.Player, "UserCardSell", null);
		try
		{
			var rate = card.Master.RarityMaster.RaritySalePriceBase[card.Master.RarityId];
			Assert.Equal(rate * 20 / 10, card.GetPrice());
		}
		finally
		{
			Host.Set(Jobs.Player, "UserCardSell", sell);
		}
	}
}

public class J43_RosterAndDormitoryTest
{
	// The roster checks cards into the dormitory (dormitory/in); the dormitory (dormitory/main) checks them
	// out again (dormitory/out); the status bar shows the server's counts each time.
	[Fact]
	public void RosterMovesCardsIntoTheDormitoryAndBackWithCounts()
	{
		Host.Login();
		Jobs.Tap("menu");
		Jobs.Tap("buttons5");
		Assert.True(Host.RunUntil(() => Object.FindObjectOfType<AffiliatedIdolsManager>() != null && Jobs.Texts("value").Length == 2), Host.Log());
		Assert.Equal(new[] { "8/100", "0/10" }, Jobs.Texts("value"));
		for (int i = 0; i < 8; i++) Jobs.Tap("Card/" + i);
		Jobs.Tap("CommandButton(Clone) 2");
		Jobs.Tap("button1");
		Assert.Equal(new[] { "5/100", "3/10" }, Jobs.Texts("value"));
		Assert.Equal(new long[] { 1, 2, 3, 4, 5 }, Jobs.Player.UserCardList.Select(c => c.userCardId));

		Jobs.Tap("CommandButton(Clone)");   // check-all and move are off now: to the dormitory
		Assert.True(Host.RunUntil(() => Object.FindObjectOfType<DormitoryManager>() != null && Jobs.Texts("value").Length == 2), Host.Log());
		for (int i = 0; i < 3; i++) Jobs.Tap("Card/" + i);
		Jobs.Tap("CommandButton(Clone) 2");
		Jobs.Tap("button1");
		Assert.Equal(new[] { "8/100", "0/10" }, Jobs.Texts("value"));
		Assert.Equal(new long[] { 1, 2, 3, 4, 5, 11, 12, 13 }, Jobs.Player.UserCardList.Select(c => c.userCardId));
		Assert.Empty(Host.Exceptions());
	}
}

public class J44_CardDetailTest
{
	// A long press on a list card opens its detail: stats, skills, potentials; the type change sends
	// produce/change/result; the lock is kept on the device and the list no longer takes the card.
	[Fact]
	public void DetailFromTheListShowsTheCardChangesItsTypeAndLocksIt()
	{
		Host.Login();
		Jobs.Banner(4);
		BootHost.Program.Press("Card/1");   // card 11
		Host.RunFrames(40);
		Assert.Equal(new[] { "Vocalist", "0/100", "Skill 1", "Live skill 1" }, new[] { "type", "intimate", "memberSkillName", "LiveMemberSkillName" }.Select(n => Jobs.Texts(n).Last()));
		Jobs.Tap("Tabs2/button");
		Jobs.Tap("1/typeChangeButton");
		Jobs.Tap("button1");
		Assert.True(Host.RunUntil(() => Jobs.Card(11).cardId == 7), Host.Log());
		Jobs.Tap("Tabs0/button");
		Assert.Equal("VarietyIdol", Jobs.Texts("type").Last());
		try
		{
			Jobs.Tap("locked");
			Assert.Equal(1, SaveManager.GetInt("cardLocked11", 0));
			Jobs.Tap("IdolDetailPopup/CloseButton");
			for (int i = 0; i < 8; i++) Jobs.Tap("Card/" + i);
			Assert.Equal(new[] { "8/100", "2/30", "220" }, Jobs.Texts("value"));
			Assert.Empty(Host.Exceptions());
		}
		finally
		{
			Jobs.Card(11).Locked = false;
		}
	}

	[Fact]
	public void ExpProgressAndSkillLockFollowMasters()
	{
		Host.Login();
		var card = Jobs.Card(1);
		Host.Set(card, "level", card.Master.MaxLevel);
		Assert.Equal(1f, card.GetExpProgress());
		Host.Set(card, "level", 1L);
		var next = CardLevelMaster.GetByPK(2, card.Master.RarityId);
		Host.Set(card, "exp", next.AccumulateExp - next.NecessaryExp);
		Assert.Equal(0f, card.GetExpProgress());

		card.ClearCache();
		Host.Set(card.CurrentPotential, "potential", card.Master.SkillPotential - 1);
		Assert.True(card.IsLeaderSkillLocked());
		Host.Set(card.CurrentPotential, "potential", card.Master.SkillPotential);
		Assert.False(card.IsLeaderSkillLocked());
	}
}

public class J45_ItemsTest
{
	[Fact]
	public void TabsListOwnedItemsAndAStaminaItemFillsTheGauge()
	{
		Host.Login();
		// below a full gauge, the gauge's button opens the recovery items
		Host.Set(Jobs.Player.UserStatus, "stamina", 10L);
		Assert.True(Host.RunUntil(() => GameObject.Find("buttonParent") != null), Host.Log());
		Taps.Tap("staminaGauge/buttonParent", () => Taps.Shows("Item 1"));
		Taps.Tap("CloseButton");
		Taps.Tap("menu");
		Taps.Tap("buttons0", () => Taps.Shows("Item 2"));
		Taps.Tap("tab1/button", () => Taps.Shows("Item 4"));
		Taps.Tap("tab0/button", () => Taps.Shows("Item 1"));
		Host.Set(Jobs.Player.UserStatus, "stamina", 10L);

		Taps.Tap("0/button", () => Taps.Shows("10/20"));
		Taps.Tap("button1", () => Taps.Shows("ItemUseResult Item 1 SP 100"));
		Assert.Equal(20, Jobs.Player.UserStatus.stamina);
		Assert.Equal(2, Jobs.Player.UserItemList.First(i => i.itemId == 1).itemNum);
	}
}
