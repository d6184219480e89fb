// Jobs J36-J38: the team-battle event, units (main unit, member edit) and the lesson hub, run through the game's
// own scenes, requests and Player. The unit and lesson screens go through the start's table and its taps.
using System;
using System.Linq;
using Donuts.Network;
using NetworkModel;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class J36_TeamBattleTest
{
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
		Host.Shown<PerforMatchTopManager>(30);
		foreach (var panel in new[] { "panelButtons1", "panelButtons2", "panelButtons3" })   // the menu's panels open
		{
			BootHost.Program.Tap("menuButton");
			Host.RunFrames(30);
			BootHost.Program.Tap(panel);
			Host.RunFrames(60);
		}
		Assert.Empty(Host.Exceptions());
		BootHost.Program.Tap("PerforMatchTop/nextButton");
		Host.Shown<PerforMatchAttackSelectManager>(30);
		Assert.True(Host.RunUntil(() => GameObject.Find("AttackSelect/0") != null), Host.Log());
		BootHost.Program.Tap("AttackSelect/0");
		Assert.True(Host.RunUntil(() => GameObject.Find("Button(Clone)/button1") != null), Host.Log());
		J09_OptionTest.Click("Button(Clone)/button1");

		Host.Shown<PerforMatchBattleManager>(30);
		Assert.Contains("rivalId=2001&", Play.Query("teambattle/preparation"));
		Assert.Equal(1, Jobs.Player.GetSession<ResTeamBattlePreparation>(SessionKey.PerforMatchRival).battleId);
		Host.RunFrames(150);
		foreach (var card in new[] { "UnitCards0/button 1", "UnitCards1/button 1", "UnitCards2/button 1" }) BootHost.Program.Tap(card);
		BootHost.Program.Tap("startBtn");
		Host.Shown<PerforMatchBattleAnimationManager>(30);
		Assert.Contains("battleId=1&", Play.Query("teambattle/fight"));
		// a tap skips the replay; the battle is over, so teambattle/result and its pages, then the top
		EngineLoop.SetTouches(new Touch { position = new Vector2(500, 300), phase = TouchPhase.Began });
		Host.RunFrames(1);
		EngineLoop.SetTouches();
		Host.Shown<PerforMatchBattleResultManager>(30);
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
	// The change popup sends unit/main; the unit list shows totals; edit: cost over, auto edit within it, unit/edit.
	[Fact]
	public void MainUnitChangeThenEditAutoFillsWithinCostAndSaves()
	{
		Host.Login();
		BasePopUp<UnitChangePopup>.CreateInstance(p => { }, PopUpAlphaType.Light);
		Host.RunFrames(30);
		Jobs.Tap("1/button");   // unit 3; unit 1 is main, unit 2 defends
		Assert.True(Host.RunUntil(() => Jobs.Player.UserUnitList[0].userUnitId == 3), Host.Log());
		Assert.Equal(new[] { true, false, false }, Jobs.Player.UserUnitList.Select(u => u.mainUnitFlg));

		Jobs.Tap("unit");
		Assert.Equal(new[] { "290", "360", "650" }, Jobs.Texts("hp"));
		Jobs.Tap("2/button");
		Assert.Equal(("650", "550", "<color=red>25</color>/20"), (Jobs.Texts("hp")[0], Jobs.Texts("atk")[0], Jobs.Texts("cp")[0]));
		BootHost.Program.DragTo("groups0/Cards0 600 600");   // the leader back to the list: cost 20, no leader
		Host.RunFrames(10);
		Assert.Equal(("540", "20/20"), (Jobs.Texts("hp")[0], Jobs.Texts("cp")[0]));
		Jobs.Tap("CommandButton(Clone) 3");
		Assert.Equal(MessageManager.GetMessage(MessageID.UnitEditErrorNoLeader), Jobs.Texts("Text").Last());
		Jobs.Tap("button1");
		Jobs.Tap("CommandButton(Clone) 1");   // auto edit: the strongest cards within charisma 20
		Assert.Equal(("540", "460", "20/20"), (Jobs.Texts("hp")[0], Jobs.Texts("atk")[0], Jobs.Texts("cp")[0]));
		EngineLoop.MoveMouse(Vector2.zero);
		BootHost.Program.DragTo("Card/0 238 440");   // from the list up into group 1's second slot: card 11 for card 4
		Host.RunFrames(10);
		Assert.Equal(("500", "440", "20/20"), (Jobs.Texts("hp")[0], Jobs.Texts("atk")[0], Jobs.Texts("cp")[0]));

		// decide sends unit/edit; the reply replaces the unit and drops lesson picks that use its cards
		Jobs.Player.SetSession(SessionKey.SpecialLessonBase, 3L);
		Jobs.Tap("CommandButton(Clone) 3");
		Assert.True(Host.RunUntil(() => Object.FindObjectOfType<UnitSelectManager>() != null), Host.Log());
		Assert.Contains("position=%5b0%2c5%2c11%2c3%2c2%2c0", Play.Query("unit/edit"));
		Assert.Equal(new long[] { 5, 4, 3, 2 }, Jobs.Player.UserUnitList.First(u => u.userUnitId == 1).ActiveList.Select(c => c.userCardId));
		Assert.Equal(0L, Jobs.Player.GetSession(SessionKey.SpecialLessonBase, 0L));
		Assert.Empty(Host.Exceptions());
	}

	// The checks in order: no leader first, then cost, then (tutorial only) fewer than two cards; totals of
	// empty slots are zero and the leader is group 1 position 1.
	[Fact]
	public void UnitChecksAndTotals()
	{
		Host.Login();
		Jobs.Tap("unit");
		Jobs.Tap("0/button");
		var info = Object.FindObjectOfType<UnitEditInfo>();
		var cards = Jobs.Player.UserCardList.Take(5).ToList();
		info.SetCards(new UserCard[] { null }.Concat(cards).ToList());   // also over cost: the leader check comes first
		Assert.Equal(MessageID.UnitEditErrorNoLeader, info.CheckError());
		info.SetCards(cards);
		Assert.Equal(MessageID.UnitEditErrorCostOver, info.CheckError());
		info.SetCards(new[] { cards[0] }.ToList());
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
	[Fact]
	public void HubReopensRememberedBannerAndItsTapOpensTheLesson()
	{
		Host.Login();
		Jobs.Player.SetSession(SessionKey.ProduceLesson, 2);
		Jobs.Tap("produceLesson");
		var manager = Object.FindObjectOfType<ProduceLessonManager>();
		var carousel = (Carousel)Host.Get(Host.Get(manager, "carousel"), "carousel");
		Assert.Equal(2, carousel.PickupIndex);
		Assert.Equal(MessageManager.GetMessage((MessageID)214), Jobs.Texts("messageText")[0]);
		Assert.Equal(new[] { "8/100", "10,000" }, Jobs.Texts("value"));
		Assert.Equal(2, Jobs.Player.GetSession(SessionKey.ProduceLesson, 0));
		Assert.Empty(Host.Exceptions());

		Jobs.Tap("nodeBase(Clone)/Button 4");   // a side banner: the first tap centres it, the second opens its screen
		Assert.Equal((3, MessageManager.GetMessage(MessageID.ProduceLessonMessageSell)), (carousel.PickupIndex, Jobs.Texts("messageText")[0]));
		Jobs.Tap("nodeBase(Clone)/Button 4");
		Assert.True(Jobs.Loaded(SubScene.Sell), Host.Log());
	}
}
