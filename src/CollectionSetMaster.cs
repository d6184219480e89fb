/*
 * One row of the collection set master: a set ID, its name and the card ID given as the reward for
 * completing the set, looked up by set ID.
 */
#pragma warning restore 0108
using System.Linq;

// マスターデータ 図鑑セットマスターのデータ構造クラス
public class CollectionSetMaster : MasterBase<CollectionSetMaster> {
	//図鑑セットID
	public int CollectionSetId { get; private set; }
	//図鑑セット名
	public string CollectionSetName { get; private set; }
	//コンプ報酬のカードID
	public int RewardCardId { get; private set; }
	//削除フラグ
	public int DeleteFlg { get; private set; }

	// 主キーの中身に対応するMasterDataの行を返却する
	public static CollectionSetMaster GetByPK(params long[] values) {
		// Returns null when no row carries that set ID.
		return Load().FirstOrDefault(d => d.CollectionSetId == values[0]);
	}

}
