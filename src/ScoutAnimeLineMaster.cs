/*
 * One animated scout background line: a name, base Y coordinate, float scale and an int midair
 * flag, found by its ID.
 */
#pragma warning restore 0108
using System.Linq;

// マスターデータ スカウトアニメラインマスターのデータ構造クラス
public class ScoutAnimeLineMaster : MasterBase<ScoutAnimeLineMaster> {
	//アニメ背景ＩＤ
	public int Id { get; private set; }
	//アニメ背景名称
	public string Name { get; private set; }
	//基礎Y座標
	public int BottomY { get; private set; }
	//倍率
	public float Scale { get; private set; }
	//空中フラグ
	public int IsMidair { get; private set; }
	//登録日時
	public int CreateTime { get; private set; }
	//更新日時
	public int UpdateTime { get; private set; }
	//削除フラグ
	public int DeleteFlg { get; private set; }

	// 主キーの中身に対応するMasterDataの行を返却する
	public static ScoutAnimeLineMaster GetByPK(params long[] values) {
		// Only values[0] is used for the match; no match gives null.
		return Load().FirstOrDefault(d => d.Id == values[0]);
	}
}
