/*
 * Defines an image part as a rectangle, X, Y, width and height, inside the texture named by
 * TextureID, with one row per part ID.
 */
#pragma warning restore 0108
using System.Linq;

// マスターデータ イメージパーツ定義テーブルのデータ構造クラス
public class ImagePartsDefMaster : MasterBase<ImagePartsDefMaster> {
	//イメージパーツID
	public int Id { get; private set; }
	//テクスチャID
	public int TextureID { get; private set; }
	//X座標
	public int X { get; private set; }
	//Y座標
	public int Y { get; private set; }
	//幅
	public int Width { get; private set; }
	//高さ
	public int Height { get; private set; }
	//登録日時
	public int CreateTime { get; private set; }
	//更新日時
	public int UpdateTime { get; private set; }
	//削除フラグ
	public int DeleteFlg { get; private set; }

	// 主キーの中身に対応するMasterDataの行を返却する
	public static ImagePartsDefMaster GetByPK(params long[] values) {
		// Returns the first row whose Id equals values[0], or null if none does.
		return Load().FirstOrDefault(d => d.Id == values[0]);
	}
}
