// Tests for jobs J21-J31 (title to live start): each runs the job's scene through SceneManager against the
// server stand-in; what the scene files would hold comes from the start's table.
using System;
using System.Linq;
using System.Reflection;
using Donuts.Common;
using Donuts.Network;
using NetworkModel;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

static class Play
{
	public static Player Player { get { return SingletonBase<Player>.Instance; } }

	public static T Load<T>(Scene scene, ISceneLoadParameter parameter = null) where T : Component
	{
		SceneManager.Instance.LoadScene(scene, parameter);
		Assert.True(Host.RunUntil(() => Object.FindObjectOfType<T>() != null && Host.Loaded()), Host.Log());
		Host.RunFrames(10);
		return Object.FindObjectOfType<T>();
	}

	// No exception caught by the engine; on failure the exceptions with their stacks.
	public static void Clean()
	{
		var lines = Host.Log().Split('\n');
		var shown = lines.Select((l, i) => l.StartsWith("Exception: ") ? string.Join("\n", lines.Skip(i).Take(8)) : null).Where(l => l != null);
		Assert.True(!shown.Any(), string.Join("\n", shown.Take(4)));
	}

	public static bool Sent(string api) { return Host.Log().Contains("api.app.example/" + api + "?"); }

	// The query of the last request to that api.
	public static string Query(string api)
	{
		var line = Host.Log().Split('\n').Last(l => l.Contains("api.app.example/" + api + "?"));
		return line.Substring(line.IndexOf('?'));
	}
}

public class J21_TitleTest
{
	[Fact]
	public void NewDataWipesSaveAndInheritKeepsItBothLogIn()
	{
		Host.Login();
		SaveManager.SetInt("city1", 1);
		Host.Boot();
		Host.RunFrames(30);
		Host.ClearLog();
		// new data: two confirmations, each a Yes
		BootHost.Program.Tap("newButton");
		Host.Wait(2f);
		BootHost.Program.Tap("button1");
		Host.Wait(2f);
		BootHost.Program.Tap("button1");
		Assert.True(Host.RunUntil(() => Object.FindObjectOfType<MyPageManager>() != null), Host.Log());
		Assert.True(Play.Sent("setup/first") && Play.Sent("setup/comp") && Play.Sent("login"));
		Assert.Contains("tpid=1001", Play.Query("setup/comp"));
		Assert.Equal(0, SaveManager.GetInt("city1", 0));
		Assert.Equal(1001, ApiClient.Instance.UserId);

		SaveManager.SetInt("city1", 1);
		Host.Boot();
		Host.RunFrames(30);
		Host.ClearLog();
		// inherit: Decide stays off until both inputs hold text
		BootHost.Program.Tap("inheritButton");
		Host.Wait(2f);
		Assert.True(EngineLoop.EnterText(GameObject.Find("input0"), "ABCD1234"));
		Assert.False(GameObject.Find("button1").GetComponent<Button>().interactable);
		Assert.True(EngineLoop.EnterText(GameObject.Find("input1"), "secret"));
		BootHost.Program.Tap("button1");
		Assert.True(Host.RunUntil(() => Object.FindObjectOfType<MyPageManager>() != null), Host.Log());
		Assert.Contains("id=ABCD1234", Play.Query("inheriting/first"));
		Assert.Contains("requestId=1", Play.Query("inheriting/comp"));
		Assert.True(Play.Sent("login"));
		Assert.Equal(1, SaveManager.GetInt("city1", 0));
		Assert.True(Play.Player.IsLoggedIn);
		Play.Clean();
	}
}

public class J22_TutorialSetupTest : IDisposable
{
	public void Dispose()
	{
		Frame.EndTutorialState();
	}

	[Fact]
	public void NameThenRecommendedOrChosenTypeAreSentAndTheStepMovesOn()
	{
		Story.NewAccount();
		Story.Play(() => GameObject.Find("inputField") != null);
		var decide = GameObject.Find("decisionButton").GetComponents<Button>().First();
		EngineLoop.EnterText(GameObject.Find("inputField"), "");
		Assert.False(decide.interactable);
		EngineLoop.EnterText(GameObject.Find("inputField"), "Tester");
		Story.Tap("decisionButton", () => GameObject.Find("button1") != null);
		Story.Tap("button1", () => Play.Player.UserStatus.userName == "Tester");
		Assert.Contains("userName=Tester", Play.Query("tutorial/name"));
		Assert.Equal(TutorialKind.SelectTypeADV, TutorialManager.Instance.kind);
		Assert.True(Host.RunUntil(() => Story.Text("text") == "Nice to meet you, Tester."), Host.Log());

		// the type screen shows the recommended type (tutorial/recommend); another is chosen and confirmed
		Story.Play(() => GameObject.Find("decideButton") != null);
		Story.Tap("decideButton", () => GameObject.Find("button2") != null);
		Assert.Contains(EngineLoop.LiveObjects().SelectMany(g => g.GetComponents<Text>()), t => t.text == "TutorialSelectTypeConfirm Vocalist");
		Story.Tap("button2", () => GameObject.Find("button2") == null);
		Story.Tap("findTypeButton", () => GameObject.Find("typeUnits3") != null);
		Story.Tap("typeUnits3", () => GameObject.Find("decideButton") != null);
		Story.Tap("decideButton", () => GameObject.Find("button1") != null);
		Story.Tap("button1", () => Play.Player.UserStatus.userTypeId == 3);
		Assert.Contains("userTypeId=3", Play.Query("tutorial/type"));
		Assert.Equal(TutorialKind.SelectType, TutorialManager.Instance.kind);
		Play.Clean();
	}
}

public class J23_MyPageTest
{
	[Fact]
	public void NewsPageLoginBonusAndInformationCloseByTapsAndMenuButtonsLoadScenes()
	{
		var page = Host.Login();
		Assert.True(Play.Sent("mypage"), Host.Log());
		Assert.Equal(20, Play.Player.UserStatus.maxStamina);
		Assert.Equal(new long[] { 1 }, Play.Player.Backgrounds.Select(b => b.id));
		// a saved background no longer owned falls back to the first owned one
		SaveManager.SetInt("BackgroundID", 7);
		Assert.Equal("Name", page.GetType().GetProperty("backgroundByFileName", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(page));

		// the session's news page and the login bonus popup came first, each closed by its tap (Host.Login)
		Assert.True(Play.Player.GetSession<bool>(SessionKey.FirstWebviewDisplayed));
		// the character's voices (mypage's types 2 and 3): one on a tap, one after 15 s on the page
		Taps.Tap("chara/tapButton", () => Taps.Shows("Tapped!"));
		Assert.True(Host.RunUntil(() => Taps.Shows("Still there?")), Host.Log());
		BootHost.Program.Tap("news");
		Assert.True(Host.RunUntil(() => GameObject.Find("information0") != null), Host.Log());
		BootHost.Program.Tap("CloseButton");
		Assert.True(Host.RunUntil(() => Object.FindObjectOfType<NewInformationPopup>() == null), Host.Log());

		BootHost.Program.Tap("menu");
		Host.RunFrames(10);
		Assert.Equal(15, page.GetComponentsInChildren<MyPageMenu>()[0].GetComponentsInChildren<Button>(true).Count(b => b.name.StartsWith("buttons")));
		BootHost.Program.Tap("buttons1");
		Assert.True(Host.RunUntil(() => Object.FindObjectOfType<ShopManager>() != null), Host.Log());
		Play.Clean();
	}
}

public class J24_MapTest
{
	static string[] labels()
	{
		return EngineLoop.LiveObjects().Select(g => g.GetComponents<UnitCity>().FirstOrDefault()).Where(c => c != null && c.CityID != 0)
			.Select(c => c.GetComponentsInChildren<SsSprite>(true).Select(s => s.name).FirstOrDefault(n => n.EndsWith("(Clone)"))).ToArray();
	}

	static string label(CityType type) { return "labelAnimations" + (int)type + "(Clone)"; }

	static bool shown<T>() where T : Component { return EngineLoop.LiveObjects().Any(g => g.activeInHierarchy && g.GetComponents<T>().Any()); }

	[Fact]
	public void RegionWrapsAndCitiesAreClassified()
	{
		Host.Login();
		SaveManager.DeleteKey("city3");
		BootHost.Program.Tap("scout");
		Assert.True(Host.RunUntil(() => Object.FindObjectOfType<MapManager>() != null && Host.Loaded()), Host.Log());
		Host.RunFrames(10);
		var map = Object.FindObjectOfType<MapManager>();
		Assert.True(Play.Sent("scout/select"));
		// My Page asks for region -1: with one region it wraps to 0, whose city 1 shows as the next one, city 3 (unseen) as new
		Assert.Equal(0, ((MapLoadParameter)Host.Get(map, "param")).Region);
		Assert.Equal(new[] { label(CityType.Next), label(CityType.NewWithAnime) }, labels());
		Play.Clean();

		// the city opens its areas, an area its spots (a spot's tap, at the end, starts the scout)
		BootHost.Program.Tap("cityBase(Clone)/button");
		Assert.True(Host.RunUntil(shown<AreaNode>), Host.Log());
		BootHost.Program.Tap("Content/0");
		Assert.True(Host.RunUntil(shown<SpotNode>), Host.Log());

		City make(long kind, long ratio, bool clear, long progress)
		{
			return Donuts.Datas.Json.Parse<City>("{\"cityId\":1,\"scoutKind\":" + kind + ",\"scoutRatio\":" + ratio + ",\"clearFlg\":" + (clear ? "true" : "false")
				+ ",\"limitTime\":" + (DateTimeOffset.UtcNow.ToUnixTimeSeconds() + 86400) + ",\"areaList\":[{\"areaId\":1,\"progress\":" + progress + ",\"scoutList\":[]}]}");
		}
		foreach (var c in EngineLoop.LiveObjects().Select(g => g.GetComponents<UnitCity>().FirstOrDefault()).Where(c => c != null && c.CityID != 0).ToArray()) Object.Destroy(c.gameObject);
		Host.RunFrames(1);
		SaveManager.DeleteKey("city1");
		var cities = new[] { make(3, 100, true, 0), make(1, 100, true, 1), make(1, 50, true, 1), make(1, 0, false, 0), make(1, 0, false, 0) };
		Assert.True((bool)Host.Call(map, "showCities", new object[] { cities }));
		((TaskQueue)Host.Get(map, "initTask")).Start();
		Host.RunFrames(10);
		Assert.Equal(new[] { CityType.Clear, CityType.ClearStar, CityType.New, CityType.NewWithAnime, CityType.SpecialEvent }.Select(label), labels().OrderBy(n => n));
		Assert.Equal(1, SaveManager.GetInt("city1", 0));
		BootHost.Program.Tap("Content/0 2");
		Assert.Equal(1, ((ScoutLoadParameter)SceneManager.Instance.LoadParameter).ScoutId);
	}
}

public class J25_ScoutTest
{
	static Text[] texts(string name)
	{
		return EngineLoop.LiveObjects().Where(g => g.activeInHierarchy && g.name == name).SelectMany(g => g.GetComponents<Text>()).ToArray();
	}

	[Fact]
	public void SpotLoadsIsRememberedAndCheckAndFeverTotalsAreSent()
	{
		Host.Login();
		var scout = Play.Load<ScoutManager>(Scene.Scout, new ScoutLoadParameter(1, 1));
		Assert.Contains("scoutId=1", Play.Query("scout/main"));
		Assert.Equal(1, Play.Player.GetSession<ScoutLoadParameter>(SessionKey.ScoutCheckLast).ScoutId);

		// the scout button: the check's EXP, gold and progress on screen, then the other user leaves on a tap
		Host.RunFrames(30);
		BootHost.Program.Tap("scoutButton");
		Assert.True(Host.RunUntil(() => texts("expText").Any(t => t.text == "10")), Host.Log());
		Assert.Equal("100", texts("moneyText")[0].text);
		Assert.Contains(texts("ParamText"), t => t.text == "20");
		Host.RunFrames(30);
		BootHost.Program.Tap("otherUserManager");
		Play.Clean();

		// the action icon taken: the server fills the three slots and answers a fever; the fever's icon table
		// comes next, then each tapped icon adds its value to what the result sends
		Func<GameObject[]> icons = () => EngineLoop.LiveObjects().Where(g => g.activeInHierarchy && g.name == "ActionIcon(Clone)").ToArray();
		Assert.True(Host.RunUntil(() => icons().Length > 0), Host.Log());
		BootHost.Program.Tap("ActionIcon(Clone)");
		Assert.True(Host.RunUntil(() => Play.Sent("scout/fever/start")), Host.Log());
		Assert.Contains("slotNo=0&", Play.Query("scout/icon"));
		Assert.True(Host.RunUntil(() => icons().Length > 0), Host.Log());
		BootHost.Program.Tap("ActionIcon(Clone)");
		Host.RunFrames(5);
		BootHost.Program.Tap("ActionIcon(Clone)");
		Host.RunFrames(5);
		Host.Call(Host.Get(scout, "feverTime"), "FinishFeverTime");
		Assert.True(Host.RunUntil(() => Play.Sent("scout/fever/result")), Host.Log());
		Assert.Contains("exp=2&", Play.Query("scout/fever/result"));
		Assert.Contains("money=0&", Play.Query("scout/fever/result"));
		Host.RunFrames(30);
		Play.Clean();

		// the next button: the next spot is the boss, whose arrival leads to the preparation
		BootHost.Program.Tap("CloseButton");
		Host.RunFrames(30);
		BootHost.Program.Tap("nextButton");
		Assert.True(Host.RunUntil(() => Object.FindObjectOfType<PreBossManager>() != null), Host.Log());
		Assert.True(Play.Sent("scout/next"));
	}
}

public class J26_PreBossTest
{
	[Fact]
	public void ScoutBossPreparesAndStartsTheBattle()
	{
		Host.Login();
		var param = new PreBossBattleLoadParameter();
		param.SetScoutBossParam(1, 1);
		Host.Open<PreBossManager>(SubScene.PreBossBattle, param);
		Assert.Contains("scoutId=1&scoutKind=1", Play.Query("scout/boss/preparation"));
		Play.Clean();

		// the second command button is the battle's
		BootHost.Program.Tap("CommandButton(Clone) 2");
		Assert.True(Host.RunUntil(() => Play.Sent("scout/boss/result") && SceneManager.Instance.LoadParameter is BattleLoadParameter), Host.Log());
		var battle = (BattleLoadParameter)SceneManager.Instance.LoadParameter;
		Assert.Equal(BattleManager.Type.Scenario, battle.type);
		Assert.NotNull(battle.response.Battle);
	}

	[Fact]
	public void LegendWinKeepsNoStoryAndRaidKeepsTheBossAndItemUse()
	{
		Host.Login();
		var legend = new PreBossBattleLoadParameter();
		legend.SetLegendBossParam(1);
		Host.Open<PreBossManager>(SubScene.PreBossBattle, legend);
		Assert.Contains("legendId=1", Play.Query("legend/battle/preparation"));
		Play.Clean();
		// a won legend (the stand-in answers win 1) stores no after-battle story
		Assert.Null(Play.Player.GetSession<string>(SessionKey.LegendBossScenarioFileName));
		// the main unit costs more than the charisma left: the battle is refused and the recovery items listed
		Assert.True(Play.Player.GetMainUnit().GetTotalCost() > Play.Player.GetCurrentCharisma());
		BootHost.Program.Tap("CommandButton(Clone) 2");
		Assert.True(Host.RunUntil(() => EngineLoop.LiveObjects().Any(g => g.activeInHierarchy && g.GetComponents<PopupItemNode>().Any())), Host.Log());
		Assert.False(Play.Sent("legend/battle/result"));
		Play.Clean();

		var raid = new PreBossBattleLoadParameter();
		raid.SetRaidBossParam(1);
		raid.UseItem = true;
		SceneManager.Instance.LoadSubScene(SubScene.PreBossBattle, raid, false, true);
		Assert.True(Host.RunUntil(() => Play.Sent("raid/battle/preparation")), Host.Log());
		Host.RunFrames(10);
		Assert.Contains("raidBattleId=1&raidBattleItemUse=1", Play.Query("raid/battle/preparation"));
		Assert.Equal(1, Play.Player.GetSession<long>(SessionKey.RaidBossLastBattled));
	}
}

public class J27_BattleTest
{
	// The scout boss's battle, from its preparation's battle button.
	static BattleManager start()
	{
		Host.Login();
		var param = new PreBossBattleLoadParameter();
		param.SetScoutBossParam(1, 1);
		Host.Open<PreBossManager>(SubScene.PreBossBattle, param);
		Host.ClearLog();
		BootHost.Program.Tap("CommandButton(Clone) 2");
		Assert.True(Host.RunUntil(() => Object.FindObjectOfType<BattleManager>() != null && Host.Loaded()), Host.Log());
		Host.RunFrames(10);
		return Object.FindObjectOfType<BattleManager>();
	}

	internal static void Touch()
	{
		EngineLoop.MouseButtonDown(Vector2.zero);
		Host.RunFrames(1);
		EngineLoop.MouseButtonUp(Vector2.zero);
		Host.RunFrames(5);
	}

	[Fact]
	public void ServerResultPlaysThroughEveryPhaseToTheResult()
	{
		var battle = start();
		// the phases play in turn by themselves; the end waits for a tap, which leads to the result
		Assert.True(Host.RunUntil(() => Host.Get(battle, "currentPhase") is BattleEndPhase, 15), "" + Host.Get(battle, "currentPhase"));
		Touch();
		Assert.True(Host.RunUntil(() => Object.FindObjectOfType<BattleResultManager>() != null), Host.Log());
		Assert.Same(battle.Param, SceneManager.Instance.LoadParameter);
		Play.Clean();
	}

	[Fact]
	public void TeamsChangeBeforeTheThirdTurnAndTheTurnsPlayOn()
	{
		Host.Login();
		var res = Jobs.Send<ResScoutBossBattleResult>(new StringParam<long>("scoutId", 1), new StringParam<long>("scoutKind", 1));
		// the answer's turn three times over, numbered 1 to 3
		Host.Set(res.Battle, "turn", Enumerable.Range(1, 3).Select(n =>
		{
			var turn = Host.Call(res.Battle.turn[0], "MemberwiseClone");
			Host.Set(turn, "turnNum", (long)n);
			return (Turn)turn;
		}).ToArray());
		SceneManager.Instance.LoadScene(Scene.Battle, new BattleLoadParameter(res, BattleManager.Type.Scenario));
		Assert.True(Host.RunUntil(() => Object.FindObjectOfType<BattleManager>() != null && Host.Loaded()), Host.Log());
		var battle = Object.FindObjectOfType<BattleManager>();
		Assert.True(Host.RunUntil(() => Host.Get(battle, "currentPhase") is BattleEndPhase, 30), "" + Host.Get(battle, "currentPhase"));
		Play.Clean();
	}

	[Fact]
	public void ATapSkipsToTheCollectedItemWhichWithTheEndWaitsForItsOwnTap()
	{
		var battle = start();
		Touch();
		Assert.IsType<CollectItemPhase>(Host.Get(battle, "currentPhase"));
		Touch();
		Assert.IsType<BattleEndPhase>(Host.Get(battle, "currentPhase"));
		Assert.Null(Object.FindObjectOfType<BattleResultManager>());
		Touch();
		Assert.True(Host.RunUntil(() => Object.FindObjectOfType<BattleResultManager>() != null), Host.Log());
		Play.Clean();
	}
}

public class J28_BattleResultTest
{
	static T fetch<T>(params IParamElement[] parameters) where T : BaseResponse
	{
		T res = null;
		var req = ApiClient.Instance.MakeRequest<T>(parameters);
		req.OnSuccess += r => res = r;
		ResourceManager.Instance.StartCoroutine(req.Connect());
		Assert.True(Host.RunUntil(() => res != null), Host.Log());
		return res;
	}

	// The result screen for that battle: its command buttons and whether My Page is offered.
	static (int buttons, bool myPage) show(IResBattleResult res, BattleManager.Type type)
	{
		SceneManager.Instance.LoadSubScene(SubScene.BattleResult, new BattleLoadParameter(res, type), false, true);
		Assert.True(Host.RunUntil(() => Host.Loaded() && Object.FindObjectOfType<BattleResultManager>() != null), Host.Log());
		Host.RunFrames(10);
		Play.Clean();
		var result = Object.FindObjectOfType<BattleResultManager>();
		var group = (Component)Host.Get(result, "buttonGroupManager");
		return (group.GetComponentsInChildren<CommandButton>(true).Length, (bool)Host.Get(result, "hasMyPageButton"));
	}

	[Fact]
	public void ButtonsFollowTheBattleTypeAndOutcome()
	{
		Host.Login();
		// won scout boss: only the story on to the map, no My Page
		Assert.Equal((1, false), show(fetch<ResScoutBossBattleResult>(new StringParam<long>("scoutId", 1), new StringParam<long>("scoutKind", 1)), BattleManager.Type.Scenario));
		// won stage battle: greeting, friend request, battle again, stage
		Assert.Equal((4, true), show(fetch<ResUserBattleResult>(), BattleManager.Type.User));
		// won raid as a helper: present box and event stage
		Assert.Equal((2, true), show(fetch<ResRaidBattleResult>(new StringParam<long>("raidBattleId", 1)), BattleManager.Type.Raid));
		// won legend with its story still waiting: the story only, no My Page, and the story is taken from the session
		Play.Player.SetSession(SessionKey.LegendBossScenarioFileName, "legend_001_03.txt");
		Assert.Equal((1, false), show(fetch<ResLegendBattleResult>(new StringParam<long>("legendId", 1)), BattleManager.Type.Legend));
		Assert.Null(Play.Player.GetSession<string>(SessionKey.LegendBossScenarioFileName));
	}
}

public class J29_RaidTest
{
	[Fact]
	public void RaidTopKeepsOrDropsTheRaidSpotAndDetailShowsTheBoss()
	{
		Host.Login();
		var spot = new ScoutLoadParameter(1, 3);
		Play.Player.SetSession(SessionKey.ScoutCheckLastRaid, spot);
		Host.Open<RaidManager>(SubScene.Raid, new RaidLoadParameter(TabLocation.First, false));
		Assert.True(Play.Sent("raid/main"));
		Assert.Same(spot, Play.Player.GetSession<ScoutLoadParameter>(SessionKey.ScoutCheckLastRaid));
		SceneManager.Instance.LoadSubScene(SubScene.Raid, new RaidLoadParameter(TabLocation.First), false, true);
		Assert.True(Host.RunUntil(() => Play.Player.GetSession<ScoutLoadParameter>(SessionKey.ScoutCheckLastRaid) == null), Host.Log());

		Play.Clean();

		// the open raids' tab, a raid's detail, its battle button: the raid's preparation, whose battle button fights
		Host.Login();
		Host.Open<RaidManager>(SubScene.Raid, new RaidLoadParameter(TabLocation.Second, false));
		Assert.True(Host.RunUntil(() => GameObject.Find("detailButton") != null), Host.Log());
		BootHost.Program.Tap("0/detailButton");
		Assert.True(Host.RunUntil(() => Object.FindObjectOfType<RaidDetailManager>() != null && Host.Loaded()), Host.Log());
		Host.RunFrames(20);
		Assert.Contains("raidBattleId=1", Play.Query("raid/battle/detail"));
		Assert.Equal("100/100", ((Text)Host.Get(Object.FindObjectOfType<RaidDetailManager>(), "hp")).text);
		BootHost.Program.Tap("CommandButton(Clone) 1");
		Assert.True(Host.RunUntil(() => Object.FindObjectOfType<PreBossManager>() != null && Host.Loaded()), Host.Log());
		Host.RunFrames(20);
		// the charisma gauge shows charisma (the answer's 30), the time left the answer's seconds (3600); the item button names item 29
		Assert.Equal(new[] { GaugeManager.Type.Stamina, GaugeManager.Type.Charisma }, Object.FindObjectOfType<StatusGauges>().GetComponentsInChildren<GaugeManager>().Select(g => (GaugeManager.Type)Host.Get(g, "type")));
		Assert.InRange(TimeSpan.Parse(Jobs.Texts("timeText")[0]).TotalSeconds, 3500, 3600);
		Jobs.Tap("CommandButton(Clone) 2");
		Assert.Equal(MessageManager.GetMessage(MessageID.RaidNoItem, "Item 29"), Jobs.Texts("Text").Last());
		Jobs.Tap("button2");
		BootHost.Program.Tap("CommandButton(Clone) 3");
		Assert.True(Host.RunUntil(() => Object.FindObjectOfType<BattleManager>() != null), Host.Log());
		Assert.Contains("raidBattleItemUse=0", Play.Query("raid/battle/result"));
		Assert.Equal(BattleManager.Type.Raid, Object.FindObjectOfType<BattleManager>().Param.type);
		Play.Clean();
	}
}

public class J30_UserBattleTest
{
	static void tapThen<T>(string name) where T : Component
	{
		BootHost.Program.Tap(name);
		Assert.True(Host.RunUntil(() => Object.FindObjectOfType<T>() != null && Host.Loaded()), Host.Log());
		Host.RunFrames(20);
	}

	[Fact]
	public void StageOpponentsForTheItemFightAndHistory()
	{
		Host.Login();
		tapThen<BattleStageManager>("battleStage");
		Assert.True(Play.Sent("stage/main"));
		// the user battle stage's banner: its collect sets, the set's items (the second tap on a set decides)
		tapThen<UserBattleCollectSetManager>("nodeBase(Clone)/Button");
		BootHost.Program.Tap("Content/1");
		Host.RunFrames(5);
		tapThen<UserBattleCollectItemManager>("Content/1");
		// an item's battle button: the opponents for that item
		BootHost.Program.Tap("itemInfoList0");
		Assert.True(Host.RunUntil(() => GameObject.Find("button1") != null), Host.Log());
		Host.RunFrames(10);
		tapThen<UserBattleEnemySelectManager>("button1");
		Assert.Contains("collectionItemId=1", Play.Query("stage/battle/select"));
		Assert.Equal(1, Play.Player.GetSession<long>(SessionKey.UserBattleCollectItemId));
		Play.Clean();

		// the fight button (the charisma covers the unit's cost): the server's battle played as a user battle
		BootHost.Program.Tap("CommandButton(Clone) 3");
		Assert.True(Host.RunUntil(() => Object.FindObjectOfType<BattleManager>() != null), Host.Log());
		Assert.Contains("enemyId=2001", Play.Query("stage/battle/result"));
		Assert.Equal(BattleManager.Type.User, Object.FindObjectOfType<BattleManager>().Param.type);
		Assert.True(Host.RunUntil(() => Host.Get(Object.FindObjectOfType<BattleManager>(), "currentPhase") is BattleEndPhase), Host.Log());
		J27_BattleTest.Touch();
		Assert.True(Host.RunUntil(() => Object.FindObjectOfType<BattleResultManager>() != null && Host.Loaded()), Host.Log());
		Host.RunFrames(20);

		// the result's stage button, then the stage's history button
		tapThen<BattleStageManager>("CommandButton(Clone) 4");
		tapThen<BattleLogManager>("CommandButton(Clone) 1");
		Assert.True(Play.Sent("stage/battle/history"));
		Play.Clean();
	}

	[Fact]
	public void AFailedFirstOpponentRequestAbortsTheLoad()
	{
		Host.Login();
		Host.StopServer();
		// the collect set list's entry 0, with no item: the opponents come from the server, which is down
		SceneManager.Instance.LoadSubScene(SubScene.UserBattleEnemySelect, new UserBattleEnemySelectLoadParameter(0, null, 0));
		Assert.True(Host.RunUntil(() => Object.FindObjectOfType<UserBattleEnemySelectManager>() != null), Host.Log());
		Assert.True(Host.RunUntil(() => Object.FindObjectOfType<UserBattleEnemySelectManager>() == null && Host.Loaded()), Host.Log());
		Assert.NotNull(Object.FindObjectOfType<MyPageManager>());
	}
}

public class J31_LiveSelectTest
{
	static bool Shown<T>() where T : Component { return Host.RunUntil(() => Object.FindObjectOfType<T>() != null && Host.Loaded()); }

	// From My Page through the start's table: the chart, the guest and the unit are kept, a unit with no tension
	// cannot start, the other starts the live.
	[Fact]
	public void ChartGuestAndUnitAreKeptThenTheLiveStarts()
	{
		Host.Login();
		BootHost.Program.Tap("liveStage");
		Assert.True(Shown<SongSelectManager>() && Host.RunUntil(() => GameObject.Find("nodeBase(Clone)") != null), Host.Log());
		BootHost.Program.Tap("difficultyButtons1/button");
		Host.RunFrames(60);
		BootHost.Program.Tap("nodeBase(Clone)/Button");
		Assert.True(Shown<GuestSelectManager>() && Host.RunUntil(() => GameObject.Find("0/self") != null), Host.Log());
		Assert.Equal("m001_2", Play.Player.GetSession<Chart>(SessionKey.LiveStageChart).chartName);
		// a long press opens the guest's skill popup, which takes the release; a tap then chooses the guest
		BootHost.Program.Press("0/self");
		Assert.NotNull(Object.FindObjectOfType<LiveSkillPopup>());
		BootHost.Program.Tap("LiveSkillPopup/Close");
		Assert.True(Host.RunUntil(() => Object.FindObjectOfType<LiveSkillPopup>() == null, 5), Host.Log());
		BootHost.Program.Tap("0/self");
		Assert.True(Shown<LiveStageUnitSelectManager>(), Host.Log());
		var guest = Play.Player.GetSession<Guest>(SessionKey.LiveStageGuest);
		foreach (var sent in new[] { "musicId=1&", "difficulty=2&", "guestUserId=" + guest.userId + "&" }) Assert.Contains(sent, Play.Query("live/unit"));
		BootHost.Program.Press("guest");
		Assert.NotNull(Object.FindObjectOfType<LiveSkillPopup>());

		// the second unit has no tension: its start button refuses
		Assert.True(Host.RunUntil(() => Play.Player.GetSession<UserUnit>(SessionKey.LiveStageUnit) != null, 5), Host.Log());
		BootHost.Program.Tap("nodeBase(Clone)/Button 2");
		Host.RunFrames(30);
		Assert.Equal(2, Play.Player.GetSession<UserUnit>(SessionKey.LiveStageUnit).userUnitId);
		BootHost.Program.Tap("start");
		Host.RunFrames(10);
		Assert.False(Play.Sent("live/start"));
		Play.Clean();
		BootHost.Program.Tap("nodeBase(Clone)/Button 1");
		Host.RunFrames(30);
		BootHost.Program.Tap("start");
		Assert.True(Host.RunUntil(() => Object.FindObjectOfType<LiveStageLoader>() != null), Host.Log());
		Assert.Contains("unitId=1&", Play.Query("live/start"));
		Assert.IsType<LiveStageLoadParameter>(SceneManager.Instance.LoadParameter);
		LiveStageScene.WaitStart();
		Play.Clean();
	}
}
