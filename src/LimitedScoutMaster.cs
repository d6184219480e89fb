/*
 * One limited-season scout stage: its city and area IDs and names, scout name, stamina cost,
 * experience and coin ranges each with a float multiplier, the push count, the boss party ID, and
 * the player level, keyed by group ID and scout ID. ScoutBossPartyId is the value that pairs with
 * LimitedScoutBossMaster's key.
 */
#pragma warning restore 0108
using System.Linq;

// マスターデータ 季節限定スカウトマスターのデータ構造クラス
public class LimitedScoutMaster : MasterBase<LimitedScoutMaster> {
	//LimitedScoutGroupId
	public int LimitedScoutGroupId { get; private set; }
	//スカウトID
	public int ScoutId { get; private set; }
	//スカウト開催都市ＩＤ
	public int CityId { get; private set; }
	//スカウト開催エリアＩＤ
	public int AreaId { get; private set; }
	//スカウト開催都市名称
	public string CityName { get; private set; }
	//スカウト開催エリア名称
	public string AreaName { get; private set; }
	//スカウト名
	public string ScoutName { get; private set; }
	//スタミナ消費
	public int StaminaCost { get; private set; }
	//獲得経験値最小
	public int MinGetExp { get; private set; }
	//獲得経験値最大
	public int MaxGetExp { get; private set; }
	//獲得経験値倍率
	public float ExpMagnification { get; private set; }
	//獲得コイン最小
	public int MinGetMoney { get; private set; }
	//獲得コイン最大
	public int MaxGetMoney { get; private set; }
	//獲得コイン倍率
	public float MoneyMagnification { get; private set; }
	//押下設定出現回数
	public int PushCount { get; private set; }
	//スカウトBOSS編成ID
	public int ScoutBossPartyId { get; private set; }
	//プレイヤーレベル
	public int PlayUserLevel { get; private set; }
	//登録日時
	public int CreateTime { get; private set; }
	//更新日時
	public int UpdateTime { get; private set; }
	//削除フラグ
	public int DeleteFlg { get; private set; }

	// 主キーの中身に対応するMasterDataの行を返却する
	public static LimitedScoutMaster GetByPK(params long[] values) {
		// Both values[0] and values[1] must be given; a scout ID that exists under another group
		// does not match, so GetByPK(2, 5) ignores rows of group 1 with scout 5.
		return Load().FirstOrDefault(d => d.LimitedScoutGroupId == values[0] && d.ScoutId == values[1]);
	}
}
