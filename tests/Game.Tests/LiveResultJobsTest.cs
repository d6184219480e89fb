// Jobs J33-J35: the live result, calibration and test live, and the PvP live, run through the game's own
// scenes, requests and the live stage (LiveStageScene). Result screens have no prefab: their parts are bare.
using System;
using System.Collections.Generic;
using System.Linq;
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
	// The Option screen's live-stage tab: its OK starts the calibration live with the widget's value; the test
	// music m098 has five left notes at 2-6 s and every window is the calibrate length (0.25 s).
	static (OptionLoadParameter, List<float>) Calibrate(int value, params float[] hits)
	{
		Host.Login();
		var option = new OptionLoadParameter();
		var optionManager = Jobs.Load<OptionManager>(SubScene.Option, option);   // its tabs are not here
		var panel = new GameObject("liveStagePanel").AddComponent<OptionLiveStagePanel>();
		Host.Set(optionManager, "groups", new OptionPanel[] { panel });
		Host.Set(panel, "option", option.Option.LiveStage);
		var widget = new GameObject("calibration").AddComponent<OptionItemCalibration>();
		Host.Set(widget, "v", value);
		Host.Set(panel, "calibration", widget);
		var volume = new GameObject("volume").AddComponent<OptionItemVolume>();
		Host.Set(volume, "slider", new GameObject("slider").AddComponent<Slider>());
		Host.Set(panel, "volume", volume);
		var se = new GameObject("se").AddComponent<OptionItemOnOff>();
		foreach (var b in new[] { "buttonOn", "buttonOff" })
		{
			var go = new GameObject(b);
			go.AddComponent<Button>();
			Host.Set(se, b, go.AddComponent<CanvasButton>());
		}
		Host.Set(panel, "tapSe", se);
		Host.Set(panel, "manager", optionManager);
		var button = new GameObject("autoCalibration").AddComponent<CanvasButton>();
		var setup = (Action<CanvasButton>)Host.Call(panel, "createButton", CanvasButton.Type.AutoCalibration, LiveType.Calibration, MessageID.StartCalibration, HelpID.Calibration);
		setup(button);
		button.OnClick();
		Host.RunFrames(5);
		Object.FindObjectOfType<SimplePopup>().GetComponentsInChildren<CanvasButton>().First(b => b.gameObject.activeInHierarchy).OnClick();

		LiveStageScene.WaitStart();
		Assert.Equal((LiveType.Calibration, value * 0.01f), (LiveStageScene.Manager.Type, LiveStageScene.Manager.Calibration));
		Assert.Same(option, SceneManager.Instance.BackParameter);
		Assert.Equal(value, option.Option.LiveStage.Calibration);
		foreach (var hit in hits)
			LiveStageScene.TapAt(hit, 0.1f, false);   // any tap counts as left
		var gaps = (List<float>)Host.Get(LiveStageScene.Manager, "gapList");
		// back to the Option screen (whose tabs are not here), with its parameter
		Assert.True(Host.RunUntil(() => SceneManager.Instance.LoadParameter == option && Object.FindObjectOfType<OptionManager>() != null, 30), Host.Log());
		return (option, gaps);
	}

	[Fact]
	public void CalibrationMeasuresTapGapAndReturnsItToOption()
	{
		var (option, gaps) = Calibrate(5, 2f, 3f, 4f, 5f);
		// each gap is hit - now + 5 steps of 0.01 s; the mean in steps is subtracted from the setting
		Assert.Equal(4, gaps.Count);
		Assert.All(gaps, g => Assert.InRange(g, 0.1f, 0.25f));
		Assert.Equal(MessageID.CalibrationSuccess, option.Result);
		Assert.Equal(5 - (int)(gaps.Average() / 0.01f), option.Option.LiveStage.Calibration);
		Assert.Equal(TabLocation.Third, option.TabLocation);
	}

	[Fact]
	public void CalibrationWithFewerThanFourHitsFails()
	{
		var (option, gaps) = Calibrate(5, 2f, 3f, 4f);
		Assert.Equal(3, gaps.Count);
		Assert.Equal(MessageID.CalibrationFailed, option.Result);
		Assert.Equal(5, option.Option.LiveStage.Calibration);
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
