/*
 * One scout episode row, an episode number string and a name, looked up by scout episode ID.
 */
#pragma warning restore 0108
using System.Linq;

// マスターデータ スカウトエピソードマスタのデータ構造クラス
public class ScoutEpisodeMaster : MasterBase<ScoutEpisodeMaster> {
	//スカウトエピソードＩＤ
	public int ScoutEpisodeId { get; private set; }
	//シナリオ番号
	public string EpisodeNumber { get; private set; }
	//名称
	public string EpisodeName { get; private set; }
	//登録日時
	public int CreateTime { get; private set; }
	//更新日時
	public int UpdateTime { get; private set; }
	//削除フラグ
	public int DeleteFlg { get; private set; }

	// 主キーの中身に対応するMasterDataの行を返却する
	public static ScoutEpisodeMaster GetByPK(params long[] values) {
		// Returns the first row with that ID, or null.
		return Load().FirstOrDefault(d => d.ScoutEpisodeId == values[0]);
	}
}
