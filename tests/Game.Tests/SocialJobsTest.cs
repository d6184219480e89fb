// Jobs J50-J55: friends, profiles, stat points, library, story recollection and credits.
using System.Linq;
using Donuts.Network;
using NetworkModel;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class J50_FriendsTest
{
	[Fact]
	public void SearchByCodeAsksTheServerAndKeepsTheCode()
	{
		Host.Login();
		var manager = Jobs.Load<FriendSearchManager>(SubScene.FriendSearch);

		Host.Call(manager, "search", "AB12CD34");

		Assert.True(Host.RunUntil(() => (string)Host.Get(manager, "searchedCode") == "AB12CD34"), Host.Log());
		var list = Jobs.Send<ResFriend>();
		Assert.Equal(2001, list.friendList[0].userId);
	}
}

public class J51_OtherPlayerTest
{
	[Fact]
	public void OwnIdRedirectsToOwnProfileOtherIdLoadsTheirs()
	{
		Host.Login();
		SceneManager.Instance.LoadSubScene(SubScene.OtherPlayersInfo, new OtherPlayersInfoLoadParameter(Jobs.Player.UserStatus.userId));
		Assert.True(Host.RunUntil(() => Object.FindObjectOfType<PlayerInfoManager>() != null), Host.Log());
		Assert.Null(Object.FindObjectOfType<OtherPlayersInfoManager>());

		var other = Jobs.Send<ResOtherPlayerInfo>(new StringParam<long>("userId", 2001));
		Assert.Equal(2001, other.userId);
	}
}

public class J52_StatPointsTest
{
	[Fact]
	public void DecideSendsThePointsAndTakesTheNewGauges()
	{
		Host.Login();
		var manager = Jobs.Load<StatusAllocationManager>(SubScene.StatusAllocation);
		var model = (StatusModel)Host.Get(manager, "model");
		Assert.Equal(1, model.Point.Value);
		model.IncrementStamina();
		Host.Set(Jobs.Player.UserStatus, "maxStamina", 1L);

		Host.Call(manager, "statusAllocationConnect");

		Assert.True(Host.RunUntil(() => Jobs.Player.UserStatus.maxStamina == 20), Host.Log());
	}

	[Fact]
	public void PointsMoveBetweenPoolAndStatsWithinTheCap()
	{
		Host.Login();
		Host.Set(Jobs.Player.UserStatus, "stamina", 995L);
		var model = new StatusModel(10);
		model.IncrementStamina();
		Assert.Equal(9, model.Point.Value);
		Assert.Equal(1, model.Stamina.Value);
		model.DecrementStamina();
		model.DecrementStamina();
		Assert.Equal(10, model.Point.Value);
		Assert.Equal(0, model.Stamina.Value);

		model.AllocateAllStamina();
		Assert.Equal(4, model.Stamina.Value);
		Assert.Equal(6, model.Point.Value);
		model.AllocateAllCharisma();
		Assert.Equal(6, model.Charisma.Value);
		Assert.Equal(0, model.Point.Value);
		model.IncrementCharisma();
		Assert.Equal(6, model.Charisma.Value);
	}
}

public class J53_LibraryTest
{
	[Fact]
	public void CharacterDetailOpensForAMasterCharacter()
	{
		Host.Login();
		var master = CharacterMaster.Find(m => m.CharacterId == 1);
		Jobs.Load<LibraryCharacterManager>(SubScene.LibraryCharacter, new LibraryCharacterLoadParameter(master));
		var main = Jobs.Send<ResLibraryMain>();
		Assert.NotEmpty(main.libraryCharacterList);
	}
}

public class J54_StoryRecollectionTest
{
	[Fact]
	public void ScenarioListLoadsForNormalStories()
	{
		Host.Login();
		Jobs.Load<ScenarioManager>(SubScene.Scenario, new ScenarioRecollectionLoadParameter(ScenarioManager.Type.Normal));
		var res = Jobs.Send<ResScenarioMemory>();
		Assert.NotNull(res);
	}
}

public class J55_CreditsTest
{
	[Fact]
	public void CreditsLoadCleanWithTheirBgm()
	{
		Host.Login();
		Host.ClearLog();
		var credit = Host.Open<CreditManager>(SubScene.Credit);
		Assert.NotNull(credit);
		Assert.Empty(Host.Exceptions());
	}
}
