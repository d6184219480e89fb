/*
 * Places a city icon on the scout map: city ID and name, scout kind, and X and Y map coordinates,
 * found by city ID.
 */
#pragma warning restore 0108
using System.Linq;

// マスターデータ スカウトＭａｐアイコンマスターのデータ構造クラス
public class ScoutMapIconMaster : MasterBase<ScoutMapIconMaster> {
	//都市ＩＤ
	public int CityId { get; private set; }
	//都市名
	public string CityName { get; private set; }
	//シナリオ種類（１：スカウトエピソード、２：季節限定スカウト（夏））
	public int ScoutKind { get; private set; }
	//Ｍａｐ座標Ｘ
	public int CoordinateX { get; private set; }
	//Ｍａｐ座標Ｙ
	public int CoordinateY { get; private set; }
	//削除フラグ
	public int DeleteFlg { get; private set; }

	// 主キーの中身に対応するMasterDataの行を返却する
	public static ScoutMapIconMaster GetByPK(params long[] values) {
		// ScoutKind is not part of the match, so only the first row with a given CityId can be
		// reached here.
		return Load().FirstOrDefault(d => d.CityId == values[0]);
	}
}
