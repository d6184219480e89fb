using System.Linq;

/// <summary>
/// リーダースキルマスタ
/// </summary>
public class LiveSkillLeaderMaster : MasterBase<LiveSkillLeaderMaster> {
	/// <summary>
	/// [PK] ライブリーダースキルID
	/// </summary>
	public int LiveLeaderSkillId { get; private set; }
	/// <summary>
	/// スキル名
	/// </summary>
	public string SkillName { get; private set; }
	/// <summary>
	/// 説明
	/// </summary>
	public string Description { get; private set; }
	/// <summary>
	/// スキルタイプ
	/// </summary>
	public int Type { get; private set; }
	/// <summary>
	/// 効果値
	/// </summary>
	public int Effect { get; private set; }
	/// <summary>
	/// 作成日時
	/// </summary>
	public int CreateTime { get; private set; }
	/// <summary>
	/// 更新日時
	/// </summary>
	public int UpdateTime { get; private set; }
	/// <summary>
	/// 削除フラグ
	/// </summary>
	public int DeleteFlg { get; private set; }
	/// <summary>
	/// PKによる取得
	/// </summary>
	public new static LiveSkillLeaderMaster GetByPK(params long[] values) {
		// Only the first key is used; returns null when no skill matches. A LiveLeaderSkillId of 0
		// on a card reaches this lookup.
		return Load().FirstOrDefault(d => d.LiveLeaderSkillId == values[0]);
	}
}
