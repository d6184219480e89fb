/*
 * JSON-marked status of a PvP event: the current and maximum event experience and the user's event
 * reward items. Only the class itself can set them.
 */
using Datas = Donuts.Datas;

/// ドナツで生成されたクラスのため、ゲーム開発において編集予定はありません。
/// 非同期通信で任意のデータをやり取りする際に使用します。

namespace NetworkModel
{
    public class ResPvpEventStatus
    {
        /// <summary>
        /// PVPイベント経験値
        /// </summary>
        [Datas.JsonField]
        public long eventStar { get; private set; }
        /// <summary>
        /// PVPイベント最大経験値
        /// </summary>
        [Datas.JsonField]
        public long maxEventStar { get; private set; }
        /// <summary>
        /// ユーザーイベント報酬情報
        /// </summary>
        [Datas.JsonField]
        public EventItemInfo[] eventItemInfo { get; private set; }
    }
}
