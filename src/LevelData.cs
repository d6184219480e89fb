/*
 * Holds one chart level's timing data and converts its measure:beat:tick strings into seconds.
 * Initialize must run first, because both converters read BeatTime and MeasureTime, which stay 0
 * until then. The nested Loader is a LiveStageJsonHead of this type with no members of its own.
 */
using UnityEngine;
using Donuts.Datas;

/// <summary>レベルデータ</summary>
public class LevelData
{
	/// <summary>ID</summary>
	[Donuts.Datas.JsonField]
	public int _id { get; private set; }
	/// <summary>名前</summary>
	[Donuts.Datas.JsonField]
	public string _name { get; private set; }
	/// <summary>BPM</summary>
	[Donuts.Datas.JsonField]
	public int _bpm { get; private set; }
	/// <summary>1小節分の拍数</summary>
	[Donuts.Datas.JsonField]
	public int _beat_per_measure { get; private set; }
	/// <summary>表示帯時間</summary>
	[Donuts.Datas.JsonField]
	public string _look_ahead_duration { get; private set; }
	/// <summary>ノーツ移動速度倍率</summary>
	[Donuts.Datas.JsonField]
	public int _look_ahead_multiplier { get; private set; }
	/// <summary>難易度</summary>
	[Donuts.Datas.JsonField]
	public int _difficulty { get; private set; }
	/// <summary>対象スコア</summary>
	[Donuts.Datas.JsonField]
	public int _target_score { get; private set; }
	/// <summary>共通で再生中に読み込むリソースのID</summary>
	[Donuts.Datas.JsonField]
	public int _common_resource { get; private set; }
	/// <summary>楽曲と共に読み込むリソースのID</summary>
	[Donuts.Datas.JsonField]
	public string _song_resource { get; private set; }
	/// <summary>譜面と共に読み込むリソースのID</summary>
	[Donuts.Datas.JsonField]
	public string _chart_resource { get; private set; }

	/// <summary>拍の長さ</summary>
	public float BeatTime { get; private set; }
	/// <summary>小節の長さ</summary>
	public float MeasureTime { get; private set; }
	/// <summary>譜面の表示時間</summary>
	public float ShowTime { get; private set; }

	/// <summary>
	/// 初期化
	/// </summary>
	public void Initialize()
	{
		// Example: 120 BPM gives 0.5 s per beat, and 4 beats per measure gives 2 s per measure.
		BeatTime = 60f / _bpm;
		MeasureTime = BeatTime * _beat_per_measure;
		ShowTime = ToFloatTimeLength(_look_ahead_duration);
	}

    /// <summary>
    /// タイミングを浮動小数点表現に変更する
    /// </summary>
    /// <param name="timeString">タイミングを表す文字列</param>
    /// <returns>浮動小数点表現の時間</returns>
    public float ToFloatTime(string timeString)
    {
        string[] timePartition = timeString.Split(':');

        // Measure and beat count from 1, and ticks run at 480 per beat; at 120 BPM in 4/4,
        // "3:2:240" is 2 × 2 + 1 × 0.5 + 240 × 0.5 / 480 = 4.75 s. Each part must parse as an int,
        // and fewer than three parts throw.
        return (int.Parse(timePartition[0]) - 1) * MeasureTime + (int.Parse(timePartition[1]) - 1) * BeatTime
            + int.Parse(timePartition[2]) * BeatTime / 480f;
    }

	/// <summary>
	/// 時間の長さを浮動小数点表現に変更する
	/// </summary>
	/// <param name="timeString">時間の長さを表す文字列</param>
	/// <returns>浮動小数点表現の時間の長さ</returns>
	public float ToFloatTimeLength(string timeString)
	{
		string[] timePartition = timeString.Split(':');
		
		// Lengths count from 0, so "1:0:0" is one whole measure, which is 2 s at 120 BPM in 4/4.
		return int.Parse(timePartition[0]) * MeasureTime + int.Parse(timePartition[1]) * BeatTime
			+ int.Parse(timePartition[2]) * BeatTime / 480f;
	}

	/// <summary>レベルデータローダー</summary>
	public class Loader : LiveStageJsonHead<LevelData>
	{
	}
}
