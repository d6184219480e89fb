/// <summary>数値を対応する種類に変換するためのデータ</summary>
public class LiveStageConfigTypeRate
{
	/// <summary>種類を表すID</summary>
	[Donuts.Datas.JsonField]
	public int type { get; private set; }
	/// <summary>対応する倍率</summary>
	[Donuts.Datas.JsonField]
	public float rate { get; private set; }
}

/// <summary>コンボ数ごとのスコア倍率</summary>
public class ComboScoreRate
{
	/// <summary>コンボ数</summary>
	[Donuts.Datas.JsonField]
	public int combo { get; private set; }
	/// <summary>適用される倍率</summary>
	[Donuts.Datas.JsonField]
	public float rate { get; private set; }
}

/// <summary>評価ごとの増減値</summary>
public class FluctuationPoint
{
	/// <summary>種類を表すID</summary>
	[Donuts.Datas.JsonField]
	public int type { get; private set; }
	/// <summary>増減値</summary>
	[Donuts.Datas.JsonField]
	public int value { get; private set; }
}
