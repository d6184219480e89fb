// Job J8: the player's state filled from login, regeneration over time, item and card changes, sessions.
using System;
using System.Linq;
using Donuts.Common;
using NetworkModel;
using Xunit;

public class J08_PlayerTest
{
	[Fact]
	public void LoginFillsThePlayer()
	{
		Host.Login();
		var player = SingletonBase<Player>.Instance;
		// The host's login reply gives user 1001 with 8 cards and 6 items.
		Assert.Equal(1001, player.UserStatus.userId);
		Assert.Equal(8, player.UserCardList.Length);
		Assert.Equal(6, player.UserItemList.Length);
		Assert.Equal(180, player.StaminaRecoverySecond);
		Assert.True(player.GetMainUnit().mainUnitFlg);
		Assert.Equal(20, player.UserStatus.maxStamina);
		Assert.Equal(20, player.GetCurrentStamina());
		Assert.Equal(0, player.GetRestRecoveryTime(GaugeManager.Type.Charisma));
		Assert.Empty(Host.Exceptions());
	}

	[Fact]
	public void RegenerationItemsCardsAndSessions()
	{
		Host.StartServer();
		// Recovery times are set relative to now, so the regeneration below has fixed results.
		long now = Utility.GetUnixTime();
		var login = Donuts.Datas.Json.Parse<ResLogin>("{\"userStatus\":{\"stamina\":5,\"maxStamina\":20,\"staminaRecoveryTime\":" + (now - 400)
			+ ",\"charisma\":19,\"maxCharisma\":20,\"charismaRecoveryTime\":" + (now - 7200) + "},"
			+ "\"userCardList\":[{\"userCardId\":1,\"cardId\":1},{\"userCardId\":2,\"cardId\":2},{\"userCardId\":3,\"cardId\":3}],"
			+ "\"userItemList\":[{\"itemId\":1,\"itemNum\":3},{\"itemId\":2,\"itemNum\":1}],"
			+ "\"staminaRecoverySecond\":180,\"charismaRecoverySecond\":60}");
		var player = SingletonBase<Player>.Instance;
		player.Create(login);

		// 400 seconds at 180 per point give 2 whole points: 5 + 2 = 7.
		Assert.Equal(7, player.GetCurrentStamina());
		// Reaching 20 needs 15 points × 180 = 2700 seconds, less the 400 gone = 2300; the range
		// allows a second or two of test run time.
		Assert.InRange(player.GetRestRecoveryTime(GaugeManager.Type.Stamina), 2298, 2300);
		// 7200 seconds at 60 per point is far more than the one missing point, so charisma stops
		// at its max of 20 with no time left.
		Assert.Equal(20, player.GetCurrentCharisma());
		Assert.Equal(0, player.GetRestRecoveryTime(GaugeManager.Type.Charisma));

		// the reply's count replaces the count of an item held; an item not held is appended
		player.AddItems(Donuts.Datas.Json.Parse<ResLogin>("{\"userItemList\":[{\"itemId\":2,\"itemNum\":4},{\"itemId\":5,\"itemNum\":1}]}").userItemList);
		// Held items keep their place; the new item 5 goes at the end.
		Assert.Equal(new long[] { 3, 4, 1 }, player.UserItemList.Select(i => i.itemNum));
		Assert.Equal(new long[] { 1, 2, 5 }, player.UserItemList.Select(i => i.itemId));
		// 3 - 2 leaves 1 of item 1.
		player.ConsumeItem(1, 2);
		Assert.Equal(1, player.UserItemList[0].itemNum);

		player.RemoveCards(new long[] { 1, 3 });
		Assert.Equal(new long[] { 2 }, player.UserCardList.Select(c => c.userCardId));

		player.SetSession(SessionKey.PvpRival, "rival");
		// Reading with true removes the entry, so the next read gets the default.
		Assert.Equal("rival", player.GetSession<string>(SessionKey.PvpRival, null, true));
		Assert.Equal("none", player.GetSession(SessionKey.PvpRival, "none"));
		player.SetSession(SessionKey.ScoutCheckLast, 3L);
		player.DeleteSession(SessionKey.ScoutCheckLast);
		Assert.Equal(-1L, player.GetSession(SessionKey.ScoutCheckLast, -1L));
	}
}
