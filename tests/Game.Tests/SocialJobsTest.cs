// Jobs J50-J55: friends, profiles, stat points, library, story recollection and credits.
using System.Linq;
using Donuts.Network;
using NetworkModel;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class J50_FriendsTest
{
	/// <summary>
	/// Clearing the log first means the query can only come from this tap.
	/// </summary>
	static void Sent(string name, string query)
	{
		Host.ClearLog();
		Taps.Tap(name, () => Host.Log().Contains(query));
	}

	[Fact]
	public void MessageToTwoCancelAcceptRefuseThenSearchAndRequest()
	{
		Host.Login();
		Taps.Tap("menu");
		Taps.Tap("buttons3", () => Taps.Shows("Mika"));
		Taps.Tap("Content/0");
		// Two friends are picked, and the message goes to both.
		Taps.Tap("Content/1");
		Taps.Tap("CommandButton(Clone) 2", () => Taps.Shows("MessageDefault"));
		BootHost.Program.Tap("InputArea(Clone)");
		Assert.True(EngineLoop.EnterText(GameObject.Find("InputArea(Clone)"), "Hi"));
		Taps.Tap("button1");
		// The typed text appears unescaped in the query.
		Sent("button1", "message/result?blt=1&comment=Hi&");
		// The ids of both picked friends, encoded as [2001,2002].
		Assert.Contains("userId=%5b2001%2c2002%5d", Host.Log());

		Taps.Tap("button1");
		Taps.Tap("tab1/button", () => Taps.Shows("Sora"));
		Taps.Tap("Content/0");
		// Cancels sent request 11.
		Sent("CommandButton(Clone) 2", "friend/request/cancel?blt=1&device=headless&friendRequestId=%5b11%5d");

		Taps.Tap("button1");
		Taps.Tap("tab2/button", () => Taps.Shows("Ren"));
		Taps.Tap("Content/0");
		Taps.Tap("CommandButton(Clone) 2");
		// Accepts received request 21.
		Sent("button1", "friend/notice/consent?blt=1&device=headless&friendRequestId=%5b21%5d");
		Taps.Tap("button1");
		// Sixty frames pass after the accept before the next row is tapped.
		Host.RunFrames(60);
		Taps.Tap("Content/1");
		Taps.Tap("CommandButton(Clone) 3");
		// Refuses received request 22.
		Sent("button1", "friend/notice/refusal?blt=1&device=headless&friendRequestId=%5b22%5d");

		Taps.Tap("button1");
		Taps.Tap("tab0/button", () => Taps.Shows("Mika"));
		Taps.Tap("CommandButton(Clone) 3", () => Taps.Shows("Yuki"));
		// The text goes straight into the search field; no tap opens a keyboard.
		Assert.True(EngineLoop.EnterText(GameObject.Find("searchField"), "AB12CD34"));
		Sent("searchButton", "userCode=AB12CD34");
		Taps.Tap("Content/0");
		Sent("CommandButton(Clone) 2", "friend/request/result?blt=1&device=headless&jb=0&os=android&osversion=6.0&pid=1001&platform=Headless+Host&rev=0&sig=");
		// The found user's id, encoded as [2006].
		Assert.Contains("userId=%5b2006%5d", Host.Log());
	}
}

public class J51_OtherPlayerTest
{
	[Fact]
	public void GreetUnfriendRequestAndTheirCommentLogAndFriends()
	{
		Host.Login();
		Taps.Tap("menu");
		Taps.Tap("buttons3", () => Taps.Shows("Mika"));
		Taps.Tap("0/button", () => Taps.Shows("Let's do our best!"));
		// Cleared so that only the greeting's request is checked.
		Host.ClearLog();
		Taps.Tap("CommandButton(Clone) 1", () => Taps.Shows("GreetingDefaultMessage"));
		Assert.Contains("greeting/result?blt=1&device=headless&jb=0&os=android&osversion=6.0&pid=1001&platform=Headless+Host&rev=0&sig=", Host.Log());
		Taps.Tap("button2");
		Taps.Tap("CommandButton(Clone) 2", () => Taps.Shows("フレンドを解除しますか？"));
		Taps.Tap("button1", () => Taps.Shows("フレンドを解除しました。"));
		Assert.Contains("friend/release", Host.Log());
		Taps.Tap("button1");
		// After unfriending, the same button sends a friend request.
		Taps.Tap("CommandButton(Clone) 2", () => Host.Log().Contains("friend/request/result"));

		Taps.Tap("button1");
		Taps.Tap("commentLogButton", () => Taps.Shows("Good luck today"));
		Taps.Tap("tab1/button", () => Taps.Shows("Thanks for the help"));
		Taps.Tap("backButton", () => Taps.Shows("Let's do our best!"));
		Taps.Tap("friendButton", () => Host.Log().Contains("friend/list?blt=1&device=headless&jb=0&os=android&osversion=6.0&pid=1001&platform=Headless+Host&rev=0&sig="));
	}

	[Fact]
	public void OwnIdRedirectsToOwnProfile()
	{
		Host.Login();
		// Opens the other-player screen with one's own id.
		SceneManager.Instance.LoadSubScene(SubScene.OtherPlayersInfo, new OtherPlayersInfoLoadParameter(Jobs.Player.UserStatus.userId));
		Assert.True(Host.RunUntil(() => Object.FindObjectOfType<PlayerInfoManager>() != null), Host.Log());
		// The own profile is shown instead, and the other-player screen never appears.
		Assert.Null(Object.FindObjectOfType<OtherPlayersInfoManager>());
	}
}

public class J52_StatPointsTest
{
	static void Own()
	{
		Taps.Tap("menu");
		Taps.Tap("buttons4", () => Taps.Shows("AB12CD34"));
		// Callers check the log only from the own profile onward.
		Host.ClearLog();
	}

	[Fact]
	public void CommentCardPointsAndDeletesFromOwnProfile()
	{
		Host.Login();
		Own();
		Taps.Tap("changeCommentButton", () => Taps.Shows("EditComment"));
		Assert.True(EngineLoop.EnterText(GameObject.Find("InputArea(Clone)"), "New comment"));
		Taps.Tap("button1", () => Taps.Shows("ConfirmComment"));
		Taps.Tap("button1", () => Taps.Shows("New comment") && Host.Log().Contains("player/comment/result?blt=1&comment=New comment&"));

		Taps.Tap("changeProfileIdolButton", () => Taps.Shows("Card 1"));
		Taps.Tap("Card/1");
		Taps.Tap("Card/1", () => Taps.Shows("AB12CD34"));
		Assert.Contains("userCardId=11&", Host.Log());

		Taps.Tap("CommandButton(Clone) 3", () => Taps.Shows("<color=orange>20</color>"));
		Taps.Tap("staminaAllocatePanel/plusButton");
		Taps.Tap("staminaAllocatePanel/plusButton");
		Taps.Tap("charismaAllocatePanel/plusButton", () => Taps.Shows("<color=blue>21</color>"));
		Taps.Tap("CommandButton(Clone)", () => Taps.Shows("AllocateStatusPoint"));
		// Two points go to stamina, so its max rises from 20 to 22.
		Taps.Tap("button1", () => Jobs.Player.UserStatus.maxStamina == 22);
		// The charisma point and the two stamina points go in one request.
		Assert.Contains("charisma=1&", Host.Log());
		Assert.Contains("stamina=2&", Host.Log());
		Host.Wait(1);   // a player's pause: the profile's images load before the next screen's load clears their cache

		Taps.Tap("CommandButton(Clone) 2", () => Taps.Shows("Good luck today"));
		Taps.Tap("Content/0");
		Taps.Tap("CommandButton(Clone) 2", () => Taps.Shows("ConfirmCommentDelete"));
		Taps.Tap("button1", () => Taps.Shows("CommentDeleted"));
		// Deletes greeting 31.
		Assert.Contains("greeting/comment/delete?blt=1&device=headless&greetingHistoryId=%5b31%5d", Host.Log());
		Taps.Tap("button1");
		Taps.Tap("tab1/button", () => Taps.Shows("Thanks for the help"));
		Taps.Tap("Content/0");
		Taps.Tap("CommandButton(Clone) 3", () => Taps.Shows("ConfirmCommentDelete"));
		// Deletes message 41.
		Taps.Tap("button1", () => Host.Log().Contains("message/delete?blt=1&device=headless&jb=0&messageHistoryId=%5b41%5d"));
	}

	[Fact]
	public void PointsMoveBetweenPoolAndStatsWithinTheCap()
	{
		Host.Login();
		// With stamina this close to its cap, the all-stamina step stops early.
		Host.Set(Jobs.Player.UserStatus, "stamina", 995L);
		var model = new StatusModel(10);
		model.IncrementStamina();
		Assert.Equal(9, model.Point.Value);
		Assert.Equal(1, model.Stamina.Value);
		model.DecrementStamina();
		// The second decrement finds stamina at 0 and changes nothing.
		model.DecrementStamina();
		Assert.Equal(10, model.Point.Value);
		Assert.Equal(0, model.Stamina.Value);

		// Only 4 of the 10 points fit above 995 before the cap.
		model.AllocateAllStamina();
		Assert.Equal(4, model.Stamina.Value);
		Assert.Equal(6, model.Point.Value);
		// Charisma takes the 6 points left, which empties the pool.
		model.AllocateAllCharisma();
		Assert.Equal(6, model.Charisma.Value);
		Assert.Equal(0, model.Point.Value);
		// With the pool empty, an increment changes nothing.
		model.IncrementCharisma();
		Assert.Equal(6, model.Charisma.Value);
	}
}

public class J53_LibraryTest
{
	[Fact]
	public void CarouselOfCharactersThenOneCharactersProfileAndCards()
	{
		Host.Login();
		Taps.Tap("menu");
		Taps.Tap("buttons8", () => Taps.Shows("2/3") && Taps.Shows("Character 1\nLibraryAge 17"));
		// the name filter's choices; か keeps the two characters read with it
		Taps.Tap("filter/button", () => Taps.Shows("か"));
		Taps.Tap("mainList/nodeBase(Clone) 2", () => Taps.Shows("Character 2\nLibraryAge 17"));
		// Only nodes built as library entries count; the filter leaves 2.
		Assert.Equal(2, EngineLoop.LiveObjects().Count(go => go.activeSelf && go.name == "nodeBase(Clone)" && go.GetComponents<LibraryNode>().Any()));
		Taps.Tap("filter/button", () => Taps.Shows("全て"));
		Taps.Tap("topList/nodeBase(Clone)", () => Taps.Shows("Character 1\nLibraryAge 17"));
		Host.ClearLog();
		Taps.Tap("CommandButton(Clone)", () => Taps.Shows("LibraryThreeSize 80 60 80"));
		// The detail request names character 1.
		Assert.Contains("library/detail?blt=1&characterId=1&", Host.Log());
		Assert.Equal(2, EngineLoop.LiveObjects().Count(go => go.name == "nodeBase(Clone)" && go.GetComponents<LibraryCardNode>().Any()));
	}
}

public class J54_StoryRecollectionTest
{
	[Fact]
	public void StoriesByKindAndOneReplayedToItsEnd()
	{
		Host.Login();
		Taps.Tap("menu");
		Taps.Tap("buttons9", () => Taps.Shows("Episode 1"));
		Taps.Tap("Content/0", () => Taps.Shows("Scenario 3"));
		Assert.Equal(3, EngineLoop.LiveObjects().Count(go => go.activeInHierarchy && go.GetComponents<EpisodeNode>().Any()));
		Taps.Tap("Content/0 1", () => Taps.Shows("Line 1\n"));
		// a tap while a line still types finishes it; the next turns the page
		Assert.True(Host.RunUntil(() => { BootHost.Program.Tap("screenButton"); Host.RunFrames(15); return Taps.Shows("Line 2\n"); }), Host.Log());
		// Tapping goes on until the scenario ends and its screen button is gone.
		Assert.True(Host.RunUntil(() => { BootHost.Program.Tap("screenButton"); Host.RunFrames(15); return GameObject.Find("screenButton") == null; }), Host.Log());
		Assert.Empty(Host.Exceptions());
		Taps.Tap("CommandButton(Clone) 1", () => Taps.Shows("Legend 1"));
		Taps.Tap("CommandButton(Clone) 2", () => Taps.Shows("Memory 1"));
	}
}

public class J55_CreditsTest
{
	[Fact]
	public void CreditsRollWithTheirBgmAndBackGoesHome()
	{
		Host.Login();
		Taps.Tap("menu");
		Taps.Tap("buttons14", () => SoundManager.Instance.CurrentBgm == "bgm_002");
		// Runs a full 5 seconds so the credits roll; the false condition never ends the wait
		// early.
		Host.RunUntil(() => false, 5f);
		Assert.NotNull(GameObject.Find("Credit"));
		Assert.Empty(Host.Exceptions());
		Taps.Tap("backButton", () => Object.FindObjectOfType<MyPageManager>() != null);
	}
}
