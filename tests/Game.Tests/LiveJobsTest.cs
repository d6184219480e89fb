using System.IO;
using System.Linq;
using Donuts.Datas;
using Donuts.Common;
using Donuts.Network;
using NetworkModel;
using UnityEngine;
using Xunit;

public class J32_LiveStagePlayTest
{
	// m001_1: 120 BPM, so a beat is 0.5 s and the windows (in beats) are Max 0.05 s, Perfect 0.1, Great 0.15,
	// Good 0.2, Bad 0.25; later than 0.5 s is a miss. Notes: L 2.0, R 3.0, L 4.0, R long 5.0-6.0, L+R 6.0.
	[Fact]
	public void PlaysChartJudgesTapsAndSendsResult()
	{
		Host.Login();
		ResLiveStageStart start = null;
		var req = SingletonBase<ApiClient>.Instance.MakeRequest<ResLiveStageStart>();
		req.OnSuccess += r => start = r;
		ResourceManager.Instance.StartCoroutine(req.Connect());
		Assert.True(Host.RunUntil(() => start != null));
		SceneManager.Instance.LoadScene(Scene.LiveStage, new LiveStageLoadParameter(start));
		LiveStageScene.WaitStart();
		var score = LiveStageScene.Part<ScoreManager>("scoreManager");
		var hp = LiveStageScene.Part<HPManager>("hpManager");

		LiveStageScene.TapAt(2f, 0f, true);          // Max
		LiveStageScene.TapAt(3f, 0.19f, false);      // Good: breaks the combo
		LiveStageScene.TapAt(4f, 0.4f, true);        // too early to judge; the note misses later
		Assert.Equal(2, score.Evaluations.Sum());
		LiveStageScene.TapAt(5f, 0f, false);         // long note head Max, let go at once: its end is judged early, a miss
		LiveStageScene.TapAt(6f, 0f, true, false);   // double: both Max
		Assert.Equal(new[] { 4, 0, 0, 1, 0, 2 }, score.Evaluations);
		Assert.Equal(2, score.MaxCombo);
		Assert.Equal(100 + 50 + 100 + 100 + 100, score.NowScore);
		Assert.Equal(80, hp.HP);

		Assert.Empty(Host.Exceptions());

		// the song ends: live/result is sent and its reply goes to the result screen with the score
		Assert.True(Host.RunUntil(() => Object.FindObjectOfType<LiveStageResultManager>() != null, 30), Host.Log());
		var result = (LiveStageResultLoadParameter)SceneManager.Instance.LoadParameter;
		Assert.Same(score, result.ScoreManager);
		Assert.Equal(10000, result.Result.userStatus.money);
	}

	// The judging rules on the shipped chart and config: windows scaled by the beat, the skill raising grades
	// 3-4 only, which grades keep the combo, double notes and long-note pieces.
	[Fact]
	public void JudgingWindowsSkillBoostAndCombo()
	{
		string Read(string name) => File.ReadAllText(Path.Combine(Host.Root, "data", "StreamingAssets", name));
		Json.Parse<LiveStageConfig.Loader>(Read("InGameConfig.json"));
		var level = Json.Parse<LevelData.Loader>(Read("M01.cs.json"))[0];
		level.Initialize();
		var notes = Json.Parse<NoteManager>(Read("m001.nc.json"));
		notes.Initialize(level, null, false);

		float[] gaps = { 0.04f, -0.09f, 0.14f, -0.19f, 0.24f, -0.3f, 0.6f };
		Assert.Equal(new[] { Evaluation.Max, Evaluation.Perfect, Evaluation.Great, Evaluation.Good, Evaluation.Bad, Evaluation.Miss, Evaluation.Miss },
			gaps.Select(notes.GetEvaluation));
		Assert.Equal(0.5f, notes.MissTime);
		notes.SetAddEvaluationTime(10f);
		Assert.Equal(new[] { Evaluation.Max, Evaluation.Perfect, Evaluation.Perfect, Evaluation.Great, Evaluation.Bad, Evaluation.Miss, Evaluation.Miss },
			gaps.Select(notes.GetEvaluation));
		Assert.Equal(new[] { false, false, false, true, true, true }, new[] { Evaluation.Miss, Evaluation.Bad, Evaluation.Good, Evaluation.Great, Evaluation.Perfect, Evaluation.Max }.Select(e => e.IsConnected()));

		Assert.Equal(new[] { false, false, false, false, true, true }, Enumerable.Range(0, 6).Select(i => notes[i].IsDouble));
		Assert.Equal((2f, 0f), (notes[0].HitTime, notes[0].ShowTime));
		Assert.Equal((NoteType.Long, 1f, 2), (notes[3].Type, notes[3].LengthTime, notes[3].ChildCount));
	}
}
