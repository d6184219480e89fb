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
		Assert.True(Host.RunUntil(() => GameObject.Find("Button(Clone)/button0") != null), Host.Log());
		J09_OptionTest.Click("Button(Clone)/button0");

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
	[Fact]
	public void SongDrawEndsInUnitSelectWithTheTimeLimitAndUnits()
	{
		Host.Login();
		var res = Jobs.Send<ResPvpLiveChartUnit>();
		var go = new GameObject("songSelect");
		go.SetActive(false);
		var songs = go.AddComponent<PvpTopSongSelectManager>();
		Host.Set(songs, "scopeTweens", new[] { new GameObject("scope").AddComponent<FrameTween>() });
		Host.Set(songs, "selectedLevelSprites", new Sprite[5]);
		go.SetActive(true);
		bool ready = false;
		songs.SetDatas(res, () => ready = true);
		Assert.True(Host.RunUntil(() => ready, 5), Host.Log());
		songs.Show();
		Assert.True(Host.RunUntil(() => SceneManager.Instance.LoadParameter is PvpUnitSelectLoadParameter, 10), Host.Log());
		var param = (PvpUnitSelectLoadParameter)SceneManager.Instance.LoadParameter;
		Assert.Equal(SubScene.PvpUnitSelect, SceneManager.Instance.LoadingSubScene);
		Assert.Equal(res.timeLimit, param.TimeLimit);
		Assert.Same(res.unitList, param.UnitList);
	}

	// The versus screen's livepvp/start reply starts a PvP live; at its end the result goes to PvpResult, whose
	// waiting part sends livepvp/result with the session id kept from livepvp/preparation.
	[Fact]
	public void PvpLiveEndsInPvpResultSendingScoreWithSessionId()
	{
		Host.Login();
		var preparation = Jobs.Send<ResPvpLivePreparation>();
		Jobs.Player.SetSession(SessionKey.PvpSessionId, preparation.SessionId);
		Jobs.Player.SetSession(SessionKey.PvpRival, preparation.rivalPvpEventStatus);
		var start = Jobs.Send<ResPvpLiveStart>();
		SceneManager.Instance.LoadScene(Scene.LiveStage, new LiveStageLoadParameter(start, LiveType.Pvp));
		LiveStageScene.WaitStart();
		var score = LiveStageScene.Part<ScoreManager>("scoreManager");
		LiveStageScene.TapAt(2f, 0f, true);
		Assert.Empty(Host.Exceptions());

		Assert.True(Host.RunUntil(() => Object.FindObjectOfType<PvpResultManager>() != null, 30), Host.Log());
		var param = (PvpResultLoadParameter)SceneManager.Instance.LoadParameter;
		Assert.Same(score, param.ScoreManager);
		var sent = param.ParamCreator().ToList().ToDictionary(e => e.Key, e => e.Param());
		Assert.Equal("SessionId=" + preparation.SessionId, sent["SessionId"]);
		Assert.Equal("score=" + score.NowScore, sent["score"]);

		// the waiting part (no prefab here: built bare) connects until the server says success
		var manager = Object.FindObjectOfType<PvpResultManager>();
		var waiting = new GameObject("waiting").AddComponent<PvpWaitingManager>();
		Host.Set(waiting, "background", new GameObject("bg").AddComponent<Image>());
		Host.Set(waiting, "waitingImage", new GameObject("wait").transform);
		var timer = new GameObject("timer").AddComponent<PvpTimer>();
		Host.Set(timer, "timerString", new GameObject("digits").AddComponent<ImageString>());
		Host.Set(waiting, "timer", timer);
		Host.Set(manager, "waitingManager", waiting);
		Host.ClearLog();
		Host.Call(manager, "Start");   // its start again, now with the part
		Assert.True(Host.RunUntil(() => Host.Get(manager, "data") != null), Host.Log());
		var data = (PvpResultManager.Data)Host.Get(manager, "data");
		Assert.Same(start.unitMemberList[0], data.Leader);
		Assert.Equal(preparation.rivalPvpEventStatus.rivalType, data.RivalInfo.rivalType);
	}
}
