/*
 * Describes a bond event row that links a character and a bond level to the points needed and an
 * event title, looked up by its own event ID.
 */
#pragma warning restore 0108
using System.Linq;

// マスターデータ 絆イベントマスターのデータ構造クラス
public class IntimateEventMaster : MasterBase<IntimateEventMaster> {
	//キャラクターIDキャラクターID + 絆レベル
	public int IntimateEventId { get; private set; }
	//キャラクターＩＤ
	public int CharacterId { get; private set; }
	//親密度レベル
	public int IntimateLevel { get; private set; }
	//必要親密度
	public int IntimatePoint { get; private set; }
	//絆イベントタイトル
	public string IntimateTitle { get; private set; }
	//登録日時
	public int CreateTime { get; private set; }
	//更新日時
	public int UpdateTime { get; private set; }
	//削除フラグ
	public int DeleteFlg { get; private set; }

	// 主キーの中身に対応するMasterDataの行を返却する
	public static IntimateEventMaster GetByPK(params long[] values) {
		// CharacterId and IntimateLevel take no part in the match; only IntimateEventId is
		// compared with values[0].
		return Load().FirstOrDefault(d => d.IntimateEventId == values[0]);
	}
}
