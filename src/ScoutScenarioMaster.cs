/*
 * One scout scenario row: number string, name, and the episode, chapter, city and area it belongs
 * to plus a scenario type. VoiceDownloadMaster searches these rows by EpisodeId to get a CityId
 * for scout voice file names.
 */
#pragma warning restore 0108
using System.Linq;

// マスターデータ スカウトシナリオマスタのデータ構造クラス
public class ScoutScenarioMaster : MasterBase<ScoutScenarioMaster> {
	//スカウトシナリオＩＤ
	public int ScoutScenarioId { get; private set; }
	//シナリオ番号
	public string ScenarioNumber { get; private set; }
	//名称
	public string ScenarioName { get; private set; }
	//エピソードＩＤ
	public int EpisodeId { get; private set; }
	//章ＩＤ
	public int ChapterId { get; private set; }
	//都市ＩＤ
	public int CityId { get; private set; }
	//配置先地区ＩＤ
	public int AreaId { get; private set; }
	//シナリオ種類
	public int ScenarioType { get; private set; }
	//登録日時
	public int CreateTime { get; private set; }
	//更新日時
	public int UpdateTime { get; private set; }
	//削除フラグ
	public int DeleteFlg { get; private set; }

	// 主キーの中身に対応するMasterDataの行を返却する
	public static ScoutScenarioMaster GetByPK(params long[] values) {
		// Matches only on ScoutScenarioId; null when absent.
		return Load().FirstOrDefault(d => d.ScoutScenarioId == values[0]);
	}

}
