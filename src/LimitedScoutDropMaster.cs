/*
 * Drop table row for a limited-season scout: for one scout group, scout and user type it lists
 * three drop slots, each as a type paired with an ID, found by the three key values together.
 */
#pragma warning restore 0108
using System.Linq;

// マスターデータ 季節限定スカウトドロップマスターのデータ構造クラス
public class LimitedScoutDropMaster : MasterBase<LimitedScoutDropMaster> {
	//LimitedScoutGroupId
	public int LimitedScoutGroupId { get; private set; }
	//スカウトID
	public int ScoutId { get; private set; }
	//ユーザータイプ１：キュート２：クール３：パッション
	public int UserTypeId { get; private set; }
	//ドロップ1_種類
	public int Drop_1Type { get; private set; }
	//ドロップ1_ＩＤ（プレイヤーキャラクターはキャラクターＩＤ）
	public int Drop_1Id { get; private set; }
	//ドロップ2_種類
	public int Drop_2Type { get; private set; }
	//ドロップ2_ＩＤ（プレイヤーキャラクターはキャラクターＩＤ）
	public int Drop_2Id { get; private set; }
	//ドロップ3_種類
	public int Drop_3Type { get; private set; }
	//ドロップ3_ＩＤ（プレイヤーキャラクターはキャラクターＩＤ）
	public int Drop_3Id { get; private set; }
	//登録日時
	public int CreateTime { get; private set; }
	//更新日時
	public int UpdateTime { get; private set; }
	//削除フラグ
	public int DeleteFlg { get; private set; }

	// 主キーの中身に対応するMasterDataの行を返却する
	public static LimitedScoutDropMaster GetByPK(params long[] values) {
		// All three key values are required; the && chain reads values[1] and values[2] only after
		// earlier parts match, and a partial match still returns null.
		return Load().FirstOrDefault(d => d.LimitedScoutGroupId == values[0] && d.ScoutId == values[1] && d.UserTypeId == values[2]);
	}
}
