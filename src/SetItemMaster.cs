using System.Linq;

/// <summary>
/// セットアイテムマスタ
/// </summary>
public class SetItemMaster : MasterBase<SetItemMaster> {
	/// <summary>
	/// [PK] アイテムID
	/// </summary>
	public int SetItemId { get; private set; }
	/// <summary>
	/// アイテム名
	/// </summary>
	public string SetItemName { get; private set; }
	/// <summary>
	/// 説明
	/// </summary>
	public string Description { get; private set; }
	/// <summary>
	/// 金額
	/// </summary>
	public int Price { get; private set; }
	/// <summary>
	/// 宣伝部画像アドレス
	/// </summary>
	public string BannerImagePath { get; private set; }
	/// <summary>
	/// メニュー画像アドレス
	/// </summary>
	public string MenuImagePath { get; private set; }
	/// <summary>
	/// 外部リンクURL
	/// </summary>
	public string Url { get; private set; }
	/// <summary>
	/// 条件種別
	/// </summary>
	public int ConditionType { get; private set; }
	/// <summary>
	/// 条件値１
	/// </summary>
	public int Condition1 { get; private set; }
	/// <summary>
	/// 条件値２
	/// </summary>
	public int Condition2 { get; private set; }
	/// <summary>
	/// 限定数
	/// </summary>
	public int LimitNum { get; private set; }
	/// <summary>
	/// 提供開始日時
	/// </summary>
	public int StartTime { get; private set; }
	/// <summary>
	/// 提供終了日時
	/// </summary>
	public int EndTime { get; private set; }
	/// <summary>
	/// 削除フラグ
	/// </summary>
	public int DeleteFlg { get; private set; }

	/// <summary>
	/// PKによる取得
	/// </summary>
	public new static SetItemMaster GetByPK(params long[] values) {
		// Only the first key is read; StartTime, EndTime and DeleteFlg are not checked, so expired
		// or deleted rows are still returned.
		return Load().FirstOrDefault(d => d.SetItemId == values[0]);
	}
}
