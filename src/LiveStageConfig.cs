/*
 * Holds the live stage tuning values: debug switches, timing offsets, judgement windows for each
 * note kind, and the score, HP and extra-gauge tables. Every data property carries JsonField and
 * has a private setter, so code outside the class can only read it. The class publishes itself
 * through the static Instance, which HPManager.Initialize reads to get the HP table. The nested
 * Loader is a LiveStageJsonHead of this type with no members of its own.
 */
using UnityEngine;
using Donuts.Datas;

/// <summary>ライブステージコンフィグ</summary>
public class LiveStageConfig
{
	/// <summary>インスタンス</summary>
	public static LiveStageConfig Instance { get; private set; }

	/// <summary>デバッグモードのオンオフ</summary>
	[JsonField]
	public int _debug_mode { get; private set; }
	/// <summary>デバッグ文字列表示のオンオフ</summary>
	[JsonField]
	public int _show_debug_string { get; private set; }
	/// <summary>楽曲の再生位置が更新されない時に表示を合わせ続ける時間 </summary>	
	[JsonField]
	public int _song_time_sprite_studio_frame { get; private set; }
	/// <summary>数値が更新されない時に表示を合わせ続ける時間</summary>
	[JsonField]
	public int _delta_time_sprite_studio_frame { get; private set; }
	/// <summary>ノーツ素材のフレーム数</summary>
	[JsonField]
	public int _note_frame_count { get; private set; }
	/// <summary>ロングノーツの中部素材の何割を表示で使用するか</summary>
	[JsonField]
	public float _long_note_mid_length_rate { get; private set; }
	/// <summary>ロングノーツ中部SE再生素材の何割を表示で使用するか</summary>
	[JsonField]
	public float _long_note_mid_se_length_rate { get; private set; }
	/// <summary>インノートに触れつづけさせてもスコアに加算するより一回押させる仕様を優先するための閾値秒数</summary>
	[JsonField]
	public float _max_intnote_touching_seconds { get; private set; }
	/// <summary>スコアの小数点以下を切り捨てる時の値の幅が大きくなってしまったのを小さくするための補正値</summary>
	[JsonField]
	public float _tap_score_offset_rate { get; private set; }
	/// <summary>音声データの遅延の調整分</summary>
	[JsonField]
	public float _chart_audio_offset_seconds { get; private set; }
	/// <summary>判定が早くなるように補正する値</summary>
	[JsonField]
	public float _user_calibrate_delta { get; private set; }
	/// <summary>判定の長さを補正する値</summary>
	[JsonField]
	public float _user_calibrate_hit_length { get; private set; }
	/// <summary>ノーマルノーツの早押し評価時間</summary>
	[JsonField]
	public float[] _early_normal_note_evaluations { get; private set; }
	/// <summary>ノーマルノーツの遅押し評価時間</summary>
	[JsonField]
	public float[] _late_normal_note_evaluations { get; private set; }
	/// <summary>ロングノーツ開始時の早押し評価時間</summary>
	[JsonField]
	public float[] _early_long_note_start_evaluations { get; private set; }
	/// <summary>ロングノーツ開始時の遅押し評価時間</summary>
	[JsonField]
	public float[] _late_long_note_start_evaluations { get; private set; }
	/// <summary>ロングノーツ終了時の早離し評価時間</summary>
	[JsonField]
	public float[] _early_long_note_end_evaluations { get; private set; }
	/// <summary>ロングノーツ終了時の遅離し評価時間</summary>
	[JsonField]
	public float[] _late_long_note_end_evaluations { get; private set; }
	/// <summary>ランクごとのターゲットスコア倍率</summary>
	[JsonField]
	public LiveStageConfigTypeRate[] _target_score_rank_table { get; private set; }
	/// <summary>コンボ数ごとのスコア倍率</summary>
	[JsonField]
	public ComboScoreRate[] _combo_table { get; private set; }
	/// <summary>ノーツ評価ごとのスコア倍率</summary>
	[JsonField]
	public LiveStageConfigTypeRate[] _evaluation_table { get; private set; }
	/// <summary>ノーツタイプごとのスコア倍率</summary>
	[JsonField]
	public LiveStageConfigTypeRate[] _note_table { get; private set; }
	/// <summary>評価ごとのHPの増減値</summary>
	[JsonField]
	public FluctuationPoint[] _fluctuation_life_point_table { get; private set; }
	/// <summary>評価ごとのエクストラゲージ増減値</summary>
	[JsonField]
	public FluctuationPoint[] _fluctuation_extra_point_table { get; private set; }

	/// <summary>コンフィグローダー</summary>
	public class Loader : LiveStageJsonHead<LiveStageConfig>
	{
	}

	/// <summary>
	/// Whatever code constructs the object, the new instance becomes the one Instance returns; a
	/// later construction replaces it, and Instance stays null until the first construction.
	/// </summary>
	public LiveStageConfig()
	{
		Instance = this;
	}
}
