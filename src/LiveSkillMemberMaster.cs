using System.Linq;

/// <summary>
/// メンバースキルマスタ
/// </summary>
public class LiveSkillMemberMaster : MasterBase<LiveSkillMemberMaster> {
	/// <summary>
	/// [PK] ライブメンバースキルID
	/// </summary>
	public int LiveMemberSkillId { get; private set; }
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
	/// 発動確率
	/// </summary>
	public int InvokeRate { get; private set; }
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
	public new static LiveSkillMemberMaster GetByPK(params long[] values) {
		// Only the first key is used; returns null when no skill matches. InvokeRate is read by
		// the caller, not applied here.
		return Load().FirstOrDefault(d => d.LiveMemberSkillId == values[0]);
	}
}
