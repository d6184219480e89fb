/*
 * One legend scenario row, a chapter of a legend by scenario type, with lookups by ID or by legend
 * and type, and the path of its scenario file.
 */
#pragma warning restore 0108
using System.Linq;

// マスターデータ 伝説シナリオマスターのデータ構造クラス
public class LegendScenarioMaster : MasterBase<LegendScenarioMaster> {
	//伝説シナリオID
	public int LegendScenarioId { get; private set; }
	//伝説ID
	public int LegendId { get; private set; }
	//章名称
	public string ScenarioName { get; private set; }
	//シナリオ種類：1:本編、2:本編エピソード、3:ドーナツ特殊ルート
	public int ScenarioType { get; private set; }
	//削除フラグ
	public int DeleteFlg { get; private set; }

	// 主キーの中身に対応するMasterDataの行を返却する
	public static LegendScenarioMaster GetByPK(params long[] values) {
		return Load().FirstOrDefault(d => d.LegendScenarioId == values[0]);
	}

	/// <summary>
	/// Matches on both LegendId and the numeric value of the given ScoutScenarioType, so the enum's
	/// values must line up with the stored ScenarioType numbers.
	/// </summary>
	public static LegendScenarioMaster GetByLegendId(long legendId, ScoutScenarioType type) {
		return Find(m => m.LegendId == legendId && m.ScenarioType == (int)type);
	}

	public string GetFileName() {
		// The path is derived only from LegendId and ScenarioType; the row's own scenario ID plays
		// no part.
		return ScenarioKind.Legend.GetFilePath(LegendId, ScenarioType);
	}

}
