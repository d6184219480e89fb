/*
 * Holds one row of the card message master, a message text tied to a card message ID and a message
 * type, and finds a row by that pair of key values.
 */
#pragma warning restore 0108
using System.Linq;

// マスターデータ カードメッセージマスターのデータ構造クラス
public class CardMessageMaster : MasterBase<CardMessageMaster> {
	//カードメッセージID
	public int CardMessageId { get; private set; }
	//メッセージ種類（１：ホーム、２：ライブ開始前、３：ライブ中、４、ライブ勝利、５：ライブ惜敗、６：ライブ敗北）
	public int MessageType { get; private set; }
	//メッセージ
	public string Message { get; private set; }
	//登録日時
	public int CreateTime { get; private set; }
	//更新日時
	public int UpdateTime { get; private set; }
	//削除フラグ
	public int DeleteFlg { get; private set; }

	// 主キーの中身に対応するMasterDataの行を返却する
	public static CardMessageMaster GetByPK(params long[] values) {
		// values[1] is read only after a row's ID matches values[0]; when no row matches both, the
		// result is null.
		return Load().FirstOrDefault(d => d.CardMessageId == values[0] && d.MessageType == values[1]);
	}
}
