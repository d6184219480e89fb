/*
 * Tracks live score, combo and per-evaluation counts and drives the score display. Initialize must
 * run first, because it stores the target score, places the meter markers and allocates
 * Evaluations. Calculate turns each judged tap into points for AddScore. AddScore advances the
 * meter, switches the rank animation and marker when the rank changes, and writes the score digits
 * with the combo fader's digit helper.
 */
using UnityEngine;
using System;
using System.Linq;

public class ScoreManager : MonoBehaviour
{
	[SerializeField]
	private SsSprite rank;

	[SerializeField]
	private SsAnimation[] rankDatas;

	[SerializeField]
	private SsSprite meter;

	[SerializeField]
	private RankMeterItem[] meterItems;

	[SerializeField]
	private SsSprite[] scoreNumbers;

	[SerializeField]
	private NumberFader combo;

	private LiveStageConfig config;
	/// <summary>
	/// 目標スコア
	/// </summary>
	private int targetScore;

	/// <summary>
	/// 現在のスコア
	/// </summary>
	public int NowScore { get; private set; }

	/// <summary>
	/// 現在の最後にタップして獲得したスコア
	/// </summary>
	public int NowTapScore { get; private set; }

	/// <summary>
	/// 獲得したコンボ数
	/// </summary>
	public int NowCombo { get; private set; }

	/// <summary>
	/// 最大コンボ
	/// </summary>
	public int MaxCombo { get; private set; }

	/// <summary>
	/// それぞれのランク ランク順になります
	/// </summary>
	public int[] Evaluations { get; private set; }

	public ScoreRank NowRank { get; private set; }

	/// <summary>
	/// ライブ開始時に情報をセットする
	/// </summary>
	public void Initialize(int score)
	{
		targetScore = score;
		meterItems.ForEach(m => m.Initialize());

		config = LiveStageConfig.Instance;
		Evaluations = new int[6];

		rank.AnimationFinished += _ =>
		{
			rank.AnimFrame = 0;
		};
	}

	/// <summary>
	/// タップしたノーツの評価からスコアを算出する
	/// </summary>
	public void Calculate(NoteData data, Evaluation evaluation, int baseScore)
	{
		//コンボ数を加算
		if (evaluation.IsConnected())
		{
			NowCombo++;
			if (NowCombo > MaxCombo)
				MaxCombo = NowCombo;
		}
		else
		{
			NowCombo = 0;
		}

		//コンボ数に紐づいたアニメーションに変更
		combo.UpdateNumber(NowCombo);

		//足し合わせるスコアを算出
		var evaRate = config._evaluation_table[(int)evaluation].rate;
		var combRate = getComboBonus();
		var noteType = data.Type == NoteType.Long ? NoteScoreType.Long : NoteScoreType.Normal;
		var noteRate = config._note_table[(int)noteType].rate;
		// Points are ceil(baseScore × combo × evaluation × note × offset rate): base 1000 with a
		// 1.1 combo bonus and the other rates at 1 gives 1100.
		var rate = combRate * evaRate * noteRate * config._tap_score_offset_rate;
		NowTapScore = Mathf.CeilToInt(baseScore * rate);
		AddScore(NowTapScore);

		//評価表をインクリメントする
		Evaluations[6 - ((int)evaluation)]++;
	}

	/// <summary>
	/// スコア更新
	/// </summary>
	public void AddScore(int addScore)
	{
		NowScore += addScore;

		var rate = (float)NowScore / targetScore;
		// Mathf.Lerp clamps its rate, so the meter stops at its end frame once the score passes
		// the target.
		meter.AnimFrame = Mathf.Lerp(0f, meter.EndFrame, rate);

		var rank = getRank(rate * 100f);
		if (NowRank != rank)
		{
			NowRank = rank;
			this.rank.Animation = rankDatas[(int)rank];
			this.rank.Play();

			// First throws if no marker targets the new rank, so every rank the table can yield
			// needs a marker.
			meterItems.First(m => m.Target == rank).Activate();
		}

		combo.SetNumberInAnimation(scoreNumbers, NowScore);

	}

	/// <summary>
	/// 下から見ていって、最大コンボが超えているテーブルの値を返す
	/// </summary>
	private float getComboBonus()
	{
		var table = config._combo_table;
		// The table is scanned from its last entry down, and the first threshold at or below the
		// current combo wins, so it must be sorted ascending.
		for (int i = table.Length - 1; i >= 0; i--)
		{
			if (table[i].combo <= NowCombo)
				return table[i].rate;
		}

		return 1f;
	}

	/// <summary>
	/// 上から見ていって、目標スコアから導いた割合のエフェクトを返す
	/// </summary>
	private ScoreRank getRank(float rate)
	{
		var table = config._target_score_rank_table;
		// Same scan on percent of target: with thresholds 0, 50, 70, 90, a score at 75% matches
		// 70; below every threshold the rank is D.
		for (int i = table.Length - 1; i >= 0; i--)
		{
			if (table[i].rate <= rate)
				return (ScoreRank)table[i].type;
		}

		return ScoreRank.D;
	}
}
