/*
 * One memory scenario row: the legend it belongs to, an episode number and name, and the legend
 * level at which it appears, found by its scenario ID.
 */
#pragma warning restore 0108
using System.Linq;

// マスターデータ メモリシナリオマスターのデータ構造クラス
public class MemoryScenarioMaster : MasterBase<MemoryScenarioMaster> {
	//アナザーシナリオID
	public int MemoryScenarioId { get; private set; }
	//伝説ID
	public int LegendId { get; private set; }
	//エピソード番号
	public int ScenarioNo { get; private set; }
	//エピソード名
	public string ScenarioName { get; private set; }
	//登場伝説レベル
	public int OpenLegendLevel { get; private set; }
	//削除フラグ
	public int DeleteFlg { get; private set; }

	// 主キーの中身に対応するMasterDataの行を返却する
	public static MemoryScenarioMaster GetByPK(params long[] values) {
		// Returns null when no row has that ID.
		return Load().FirstOrDefault(d => d.MemoryScenarioId == values[0]);
	}
}
