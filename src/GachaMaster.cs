/*
 * Carries one gacha definition: name and description, two card group IDs with their random pick
 * counts, an open window, the gacha type, and the coin, point and ticket costs plus the ticket
 * item ID, all looked up by gacha ID.
 */
#pragma warning restore 0108
using System.Linq;

// マスターデータ ガチャマスターのデータ構造クラス
public class GachaMaster : MasterBase<GachaMaster> {
	//ガチャID
	public int GachaId { get; private set; }
	//ガチャ名称
	public string GachaName { get; private set; }
	//ガチャ説明
	public string Description { get; private set; }
	//ガチャ種別1_カードグループ
	public int GachaGroupId { get; private set; }
	//ガチャ種別2_カードグループ
	public int SecondGachaGroupId { get; private set; }
	//開始日時
	public int StartTime { get; private set; }
	//終了日時
	public int EndTime { get; private set; }
	//ガチャタイプ（１：コインガチャ、２：ポイントガチャ、３：チケットガチャ）
	public int GachaType { get; private set; }
	//チケットID
	public int TicketItemId { get; private set; }
	//消費コイン
	public int UseCoin { get; private set; }
	//消費ポイント
	public int UsePoint { get; private set; }
	//消費チケット
	public int UseTicket { get; private set; }
	//カードランダム選択数（ガチャ種別１_SR以上のカード枠数）
	public int CardNum { get; private set; }
	//カードランダム選択数（ガチャ種別２_SR以上のカード枠数、埋まらない場合は種別１から補完）
	public int SecondCardNum { get; private set; }
	//作成日時
	public int CreateTime { get; private set; }
	//更新日時
	public int UpdateTime { get; private set; }
	//削除フラグ
	public int DeleteFlg { get; private set; }

	// 主キーの中身に対応するMasterDataの行を返却する
	public static GachaMaster GetByPK(params long[] values) {
		// Matches on GachaId only, so values after values[0] have no effect; an unknown ID returns
		// null.
		return Load().FirstOrDefault(d => d.GachaId == values[0]);
	}
}
