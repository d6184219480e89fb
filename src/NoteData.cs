using UnityEngine;
using Donuts.Datas;

public class NoteData
{
	public NoteData()
	{
	}

	/// <summary>
	/// タイミング
	/// </summary>
	[JsonField]
	public string _hit { get; private set; }

	/// <summary>
	/// ノーツの長さ
	/// </summary>
	[JsonField]
	public string _length { get; private set; }

	/// <summary>
	/// 種類
	/// </summary>
	[JsonField]
	public int _type { get; private set; }

	/// <summary>
	/// 位置
	/// </summary>
	[JsonField]
	public int _pos { get; private set; }

	/// <summary>
	/// 最終的に使用する 途中で算出が必要な値を格納
	/// </summary>
	public float HitTime { get; private set; }

	/// <summary>
	/// ノーツの長さ
	/// </summary>
	public float LengthTime { get; private set; }

	/// <summary>
	/// 表示しておく時間
	/// </summary>
	public float ShowTime { get; private set; }

	public NoteType Type { get; private set; }

	/// <summary>
	/// 5分割位置
	/// </summary>
	public NotePos Pos { get; private set; }

	/// <summary>
	/// 同時押しかのフラグ
	/// </summary>
	public bool IsDouble {  get; set; }

	/// <summary>
	/// タップ音を事前に鳴らしておく時間
	/// </summary>
	public float SeBeatTime { get; private set; }

	/// <summary>
	/// 子を作る時の数
	/// </summary>
	public int ChildCount { get; private set; }

	/// <summary>
	/// 子を作る時の間隔
	/// </summary>
	public float ChildInterval { get; private set; }

	public void Initialize(LevelData levelData)
	{
		// Hit time comes from the level's time conversion; the note becomes visible ShowTime
		// seconds before it must be hit.
		HitTime = levelData.ToFloatTime(_hit);
		ShowTime = HitTime - levelData.ShowTime;
		Type = (NoteType)_type;
		Pos = (NotePos)_pos;

		// Length, sound lead and child fields are set only for long notes; other types leave them
		// at zero.
		if (Type == NoteType.Long)
		{
			LengthTime = levelData.ToFloatTimeLength(_length);
			SeBeatTime = levelData.BeatTime * LiveStageConfig.Instance._long_note_mid_se_length_rate;
			ChildInterval = levelData.ShowTime * LiveStageConfig.Instance._long_note_mid_length_rate;
			// Rounds up so the children cover the whole length, e.g. length 1.0 with interval 0.3
			// gives 4 children.
			ChildCount = Mathf.CeilToInt(LengthTime / ChildInterval);
		}
	}
}
