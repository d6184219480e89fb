/*
 * One boss in a limited-season scout boss party: name, HP, attack, card type, member and leader
 * skill IDs, and its unit group and position, keyed by party ID and boss ID together.
 */
#pragma warning restore 0108
using System.Linq;

// マスターデータ 季節限定スカウトＢＯＳＳマスターのデータ構造クラス
public class LimitedScoutBossMaster : MasterBase<LimitedScoutBossMaster> {
	//ScoutBossPartyId
	public int ScoutBossPartyId { get; private set; }
	//BossId
	public int BossId { get; private set; }
	//BOSS名
	public string BossName { get; private set; }
	//HP
	public int Hp { get; private set; }
	//ATK
	public int Atk { get; private set; }
	//カードタイプＩＤ
	public int CardTypeId { get; private set; }
	//メンバースキルＩＤ
	public int MemberSkillId { get; private set; }
	//リーダースキルＩＤ
	public int LeaderSkillId { get; private set; }
	//ユニットグループ
	public int UnitGroup { get; private set; }
	//ユニットポジション
	public int UnitPosition { get; private set; }
	//登録日時
	public int CreateTime { get; private set; }
	//更新日時
	public int UpdateTime { get; private set; }
	//削除フラグ
	public int DeleteFlg { get; private set; }

	// 主キーの中身に対応するMasterDataの行を返却する
	public static LimitedScoutBossMaster GetByPK(params long[] values) {
		// Two-part key: GetByPK(10, 3) finds party 10, boss 3. values[1] is read only once a row's
		// party ID matches, so passing one value throws IndexOutOfRangeException only when such a
		// row exists.
		return Load().FirstOrDefault(d => d.ScoutBossPartyId == values[0] && d.BossId == values[1]);
	}
}
