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

	public static bool Loaded(SubScene scene)
	{
		return Host.RunUntil(() => GameObject.Find(scene.ToString()) != null);
	}
}

public class J39_GroupLessonTest
{
	[Fact]
	public void LessonSendsBaseAndPartnersRemovesPartnersAndOpensResult()
	{
		Host.Login();
		Jobs.Player.SetSession(SessionKey.GroupLessonBase, 1L);
		var partners = new[] { Jobs.Card(2), Jobs.Card(3) };
		var manager = Jobs.Load<GroupLessonManager>(SubScene.GroupLesson, new GroupLessonLoadParameter(partners));
		Host.Set(Jobs.Player.UserStatus, "money", 1L);

		Host.Call(manager, "showResult", new object[] { partners });

		Assert.True(Jobs.Loaded(SubScene.GroupLessonResult), Host.Log());
		Assert.Null(Jobs.Card(2));
		Assert.Null(Jobs.Card(3));
		Assert.NotNull(Jobs.Card(1));
		Assert.Equal(10000, Jobs.Player.UserStatus.money);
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
	[Fact]
	public void LessonConsumesPartnerUpdatesBaseAndOpensResult()
	{
		Host.Login();
		Jobs.Player.SetSession(SessionKey.SpecialLessonBase, 1L);
		Jobs.Player.SetSession(SessionKey.SpecialLessonPartner, 4L);
		var manager = Jobs.Load<SpecialLessonManager>(SubScene.SpecialLesson);
		Host.Set(Jobs.Player.UserStatus, "money", 1L);

		Host.Call(manager, "startLessonConnection");

		Assert.True(Jobs.Loaded(SubScene.SpecialLessonResult), Host.Log());
		Assert.Null(Jobs.Card(4));
		Assert.Equal(10000, Jobs.Player.UserStatus.money);
		Assert.Equal(100, Jobs.Card(1).hp);
	}
}

public class J41_ItemProduceTest
{
	[Fact]
	public void ProduceWritesPotentialAndItemCountAndOpensResult()
	{
		Host.Login();
		Jobs.Load<ItemProduceCardSelectManager>(SubScene.ItemProduceCardSelect);
		var card = Jobs.Card(1);
		var slot = new GameObject("item").AddComponent<ItemProduceItems>();
		Host.Set(slot, "card", card);
		Host.Set(slot, "itemMaster", ItemMaster.Find(m => m.ItemId == 4));
		var potential = card.Potential.potentialList.First(p => p.cardTypeId == 1);
		Host.Set(slot, "potential", potential);
		Host.Set(slot, "selectedItemNum", 1L);
		Host.Set(potential, "potential", 0L);

		Host.Call(slot, "connectitemProduceResult");

		Assert.True(Jobs.Loaded(SubScene.ItemProduceResult), Host.Log());
		Assert.Equal(1, Jobs.Player.GetUserCardPotentialByGroup(1).potentialList.First(p => p.cardTypeId == 1).potential);
		Assert.Equal(1, Jobs.Player.UserItemList.First(i => i.itemId == 1).itemNum);
		Assert.Same(card, Jobs.Player.GetSession<UserCard>(SessionKey.ItemProduceItemSelect));
	}
}

public class J42_SellCardsTest
{
	[Fact]
	public void SellRemovesCardsAndTakesServerStatus()
	{
		Host.Login();
		Host.Set(Jobs.Player.UserStatus, "money", 1L);
		ResSellResult result = null;

		CommonConnection.Instance.SellCards(r => result = r, 2, 3);

		Assert.True(Host.RunUntil(() => result != null), Host.Log());
		Assert.Null(Jobs.Card(2));
		Assert.Null(Jobs.Card(3));
		Assert.Equal(3, Jobs.Player.UserCardList.Length);
		Assert.Equal(10000, Jobs.Player.UserStatus.money);
		Assert.Empty(Host.Exceptions());
	}

	[Fact]
	public void PriceFollowsServerSellTableOrRarityBase()
	{
		Host.Login();
		var card = Jobs.Card(1);
		Host.Set(card, "level", 10L);
		// the login's sell table has one parameter of the two the formula needs: the price is 0
		Assert.Single(Jobs.Player.UserCardSell.paramList);
		Assert.Equal(0, card.GetPrice());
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
	[Fact]
	public void DormitoryScreenLoadsAndMoveCallsTakeServerCounts()
	{
		Host.Login();
		Jobs.Load<DormitoryManager>(SubScene.Dormitory);
		var into = Jobs.Send<ResDormitoryInResult>(new ListParam<long>("userCardId", new long[] { 2 }));
		Assert.Equal(1, into.userStatus.dormitoryNum);
		var outOf = Jobs.Send<ResDormitoryOutResult>(new ListParam<long>("userCardId", new long[] { 2 }));
		Assert.Equal(1, outOf.userCardList[0].userCardId);
	}
}

public class J44_CardDetailTest
{
	[Fact]
	public void LockIsKeptOnDeviceAndExpProgressAndSkillLockFollowMasters()
	{
		Host.Login();
		var card = Jobs.Card(1);
		card.Locked = true;
		Assert.True(Jobs.Card(1).Locked);
		Assert.Equal(1, SaveManager.GetInt("cardLocked1", 0));
		card.Locked = false;
		Assert.False(card.Locked);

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
