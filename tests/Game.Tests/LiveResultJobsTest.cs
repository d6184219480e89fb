// Jobs J33-J35: the live result, calibration and test live, and the PvP live, run through the game's own
// scenes, requests and the live stage (LiveStageScene). Result screens have no prefab: their parts are bare.
using System;
using System.Collections.Generic;
using System.Linq;
using Donuts.Common;
using Donuts.Network;
using NetworkModel;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class J33_LiveResultTest
{
	// The chart, unit and guest come as the song, guest and unit select screens store them from live/main,
	// live/guest and live/unit; the live (untouched) ends in live/result, whose reply the result screen shows.
	[Fact]
	public void AppliesRewardsToPlayerThenPhasesLeadToSongSelect()
	{
		Host.Login();
		Jobs.Player.SetSession(SessionKey.LiveStageChart, Jobs.Send<ResLiveStageMain>().chartList[0]);
		var guest = Jobs.Send<ResLiveStageGuest>().guestList[0];
		Jobs.Player.SetSession(SessionKey.LiveStageGuest, guest);
		var liveUnit = Jobs.Send<ResLiveStageUnit>().unitList[0];
		Jobs.Player.SetSession(SessionKey.LiveStageUnit, Jobs.Player.UserUnitList.First(u => u.userUnitId == liveUnit.userUnitId));
		var start = Jobs.Send<ResLiveStageStart>();
		Host.Set(Jobs.Player.UserStatus, "money", 1L);
		SceneManager.Instance.LoadScene(Scene.LiveStage, new LiveStageLoadParameter(start));
		LiveStageScene.WaitStart();
		Assert.True(Host.RunUntil(() => Object.FindObjectOfType<LiveStageResultManager>() != null && Host.Loaded(), 30), Host.Log());
		var manager = Object.FindObjectOfType<LiveStageResultManager>();

		// rewards: status, the card's new ATK/HP/intimacy, the new card
		Assert.Equal(10000, Jobs.Player.UserStatus.money);
		var card = Jobs.Card(1);
		Assert.Equal((120L, 130L, 7L), (card.atk, card.hp, card.intimatePoint));
		Assert.Equal(3, Jobs.Card(6).cardId);

		// phases Score -> Reward -> Intimate (its reward popup), then a friend guest goes back to song select
		Assert.True(guest.IsFriend);
		foreach (var phase in new[] { LiveStageResultManager.Phase.Reward, LiveStageResultManager.Phase.Intimate })
		{
			Assert.True(Host.RunUntil(() => GameObject.Find("tapToNextPanel") != null), Host.Log());
			BootHost.Program.Tap("tapToNextPanel");
			Assert.Equal(phase, Host.Get(manager, "phase"));
		}
		Assert.True(Host.RunUntil(() => GameObject.Find("IntimatePopup/OK") != null), Host.Log());
		BootHost.Program.Tap("OK");
		Assert.True(Host.RunUntil(() => GameObject.Find("tapToNextPanel") != null), Host.Log());
		BootHost.Program.Tap("tapToNextPanel");
		Assert.True(Jobs.Loaded(SubScene.SongSelect), Host.Log());
		Assert.Empty(Host.Exceptions());
	}
}

public class J34_CalibrationTest
{
	// The Option screen's live-stage tab through the start's table: its auto calibration plays the test music m098
	// (five left notes at 2-6 s, every window the calibrate length, 0.25 s) with the widget's value, then goes back.
	static (OptionLoadParameter, List<float>) Calibrate(int steps, params float[] hits)
	{
		Host.Login();
		var manager = Host.Open<OptionManager>(SubScene.Option);
		var option = (OptionLoadParameter)SceneManager.Instance.LoadParameter ?? (OptionLoadParameter)SceneManager.Instance.BackParameter;
		BootHost.Program.Tap("tab2/button");
		int value = option.Option.LiveStage.Calibration + steps;
		for (int i = 0; i < steps; i++) J09_OptionTest.Click("calibration/plus");
		J09_OptionTest.Click("autoCalibration/buttons0");
		Assert.True(Host.RunUntil(() => GameObject.Find("Button(Clone)/button1") != null), Host.Log());
		J09_OptionTest.Click("Button(Clone)/button1");

		LiveStageScene.WaitStart();
		Assert.Equal((LiveType.Calibration, value * 0.01f), (LiveStageScene.Manager.Type, LiveStageScene.Manager.Calibration));
		Assert.Same(option, SceneManager.Instance.BackParameter);
		Assert.Equal(value, option.Option.LiveStage.Calibration);
		foreach (var hit in hits)
			LiveStageScene.TapAt(hit, 0.1f, false);   // any tap counts as left
		var gaps = (List<float>)Host.Get(LiveStageScene.Manager, "gapList");
		Assert.True(Host.RunUntil(() => SceneManager.Instance.LoadParameter == option && Object.FindObjectOfType<OptionManager>() != null && Host.Loaded(), 30), Host.Log());
		Assert.Empty(Host.Exceptions());
		return (option, gaps);
	}

	// The Option screen's result popup shows that message.
	static bool Shows(string message)
	{
		return EngineLoop.LiveObjects().Any(go => go.activeInHierarchy && go.GetComponents<Text>().Any(t => t.text == message));
	}

	[Fact]
	public void CalibrationMeasuresTapGapAndReturnsItToOption()
	{
		var (option, gaps) = Calibrate(5, 2f, 3f, 4f, 5f);
		// each gap is hit - now + the setting's steps of 0.01 s; the mean in steps is subtracted from the setting
		Assert.Equal(4, gaps.Count);
		Assert.All(gaps, g => Assert.InRange(g, 0.1f, 0.25f));
		Assert.True(Host.RunUntil(() => Shows("CalibrationSuccess")), Host.Log());
		Assert.Equal(SingletonBase<Player>.Instance.Option.LiveStage.Calibration + 5 - (int)(gaps.Average() / 0.01f), option.Option.LiveStage.Calibration);
		Assert.Equal(TabLocation.Third, option.TabLocation);
		Host.RunFrames(10);
		Assert.Equal(option.Option.LiveStage.Calibration.ToString("00"), GameObject.Find("valueText").GetComponent<Text>().text.TrimStart('+'));
	}

	[Fact]
	public void CalibrationWithFewerThanFourHitsFails()
	{
		var (option, gaps) = Calibrate(5, 2f, 3f, 4f);
		Assert.Equal(3, gaps.Count);
		Assert.True(Host.RunUntil(() => Shows("CalibrationFailed")), Host.Log());
		Assert.Equal(SingletonBase<Player>.Instance.Option.LiveStage.Calibration + 5, option.Option.LiveStage.Calibration);
	}
}

public class J35_PvpLiveTest
{
	// Through the start's table: the top from livepvp/main, a difficulty (livepvp/unit), the unit select with its time
	// limit, matching (livepvp/preparation), the versus screen (a star charged: its animation ends and releases the
	// input; livepvp/start), the live, then PvpResult sends livepvp/result with the session id and its next steps lead
	// to the live result.
	[Fact]
	public void TopDifficultyUnitMatchVersusLiveAndResult()
	{
		Host.Login();
		Host.Open<PvpTopManager>(SubScene.PvpTop);
		BootHost.Program.Tap("PvpTop/startButton");
		Host.RunFrames(30);
		BootHost.Program.Tap("difficultyButtons0");
		Host.Shown<PvpUnitSelectManager>(10);
		var param = (PvpUnitSelectLoadParameter)SceneManager.Instance.LoadParameter;
		Assert.Equal(30, param.TimeLimit);
		Assert.Contains("difficulty=1&", Play.Query("livepvp/unit"));

		BootHost.Program.Tap("decideButton");
		Host.Shown<PvpPreLiveManager>(10);
		Assert.Contains("unitId=1&", Play.Query("livepvp/preparation"));
		Assert.Equal(1L, Jobs.Player.GetSession<long>(SessionKey.PvpSessionId, 0));
		BootHost.Program.Tap("hololliumButtons1");   // 1 star held: only star 1 takes a tap
		BootHost.Program.Tap("chargeButton");
		BootHost.Program.Tap("fullButton");
		Assert.True(InputBlocker.Instance.IsBlocking);
		Assert.True(Host.RunUntil(() => !InputBlocker.Instance.IsBlocking, 5f), Host.Log());
		BootHost.Program.Tap("readyPanel/button");
		LiveStageScene.WaitStart();
		Assert.Contains("useNumEventStar=1&", Play.Query("livepvp/start"));
		Assert.Equal(LiveType.Pvp, LiveStageScene.Manager.Type);
		var score = LiveStageScene.Part<ScoreManager>("scoreManager");
		LiveStageScene.TapAt(2f, 0f, true);

		Host.Shown<PvpResultManager>(10);
		Assert.True(Host.RunUntil(() => Play.Sent("livepvp/result")), Host.Log());
		foreach (var sent in new[] { "SessionId=1&", "score=" + score.NowScore + "&" }) Assert.Contains(sent, Play.Query("livepvp/result"));
		Assert.True(Host.RunUntil(() => Jobs.Texts("userName").Contains("Name")), Host.Log());
		for (int i = 0; i < 2; i++)
		{
			Assert.True(Host.RunUntil(() => GameObject.Find("tapToNextPanel") != null), Host.Log());
			BootHost.Program.Tap("tapToNextPanel");
		}
		Host.Shown<LiveStageResultManager>(10);
		Play.Clean();
	}
}
