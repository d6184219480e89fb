/// <summary>エフェクトデータ</summary>
public class EffectData
{
	/// <summary>ID</summary>
	[Donuts.Datas.JsonField]
    public int _id { get; private set; }
	/// <summary>判定タイミング</summary>
	[Donuts.Datas.JsonField]
	public string _hit { get; private set; }
    /// <summary>エフェクトの種類</summary>
    [Donuts.Datas.JsonField]
    public int _type { get; private set; }
    /// <summary>エフェクトに使うリソース</summary>
    [Donuts.Datas.JsonField]
    public string _meta_data_1 { get; private set; }

	/// <summary>判定タイミング</summary>
	public float HitTime { get; set; }
}
