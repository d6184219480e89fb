/*
 * Describes one event row: its table prefix, name, description, event type, the holding window
 * given by start and end times, a separate end time, and record timestamps, looked up by event ID
 * alone.
 */
#pragma warning restore 0108
using System.Linq;

// マスターデータ イベントコンテンツマスターのデータ構造クラス
public class EventContentsMaster : MasterBase<EventContentsMaster> {
	//イベントID
	public int EventId { get; private set; }
	//テーブル接頭辞
	public string TablePrefix { get; private set; }
	//イベント名
	public string EventName { get; private set; }
	//説明
	public string Description { get; private set; }
	//イベント種別 1
	public int EventType { get; private set; }
	//開催開始日時
	public int EventStartTime { get; private set; }
	//開催終了日時
	public int EventEndTime { get; private set; }
	//終了日時
	public int EndTime { get; private set; }
	//作成日時
	public int CreateTime { get; private set; }
	//更新日時
	public int UpdateTime { get; private set; }
	//削除フラグ
	public int DeleteFlg { get; private set; }

	// 主キーの中身に対応するMasterDataの行を返却する
	public static EventContentsMaster GetByPK(params long[] values) {
		// Only values[0] is compared, so any further key values passed in are ignored; no match
		// yields null.
		return Load().FirstOrDefault(d => d.EventId == values[0]);
	}
}
