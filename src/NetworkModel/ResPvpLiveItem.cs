/*
 * Response for livepvp/item: the player's event star status plus one UserItem value.
 */
namespace NetworkModel
{
    using Donuts.Datas;

    /// <summary>
    /// ライブ成長アイテム編 レスポンスデータ
    /// </summary>
    public class ResPvpLiveItem : Donuts.Network.BaseResponse
    {
        // CAS連携用
        public static string ApiName = "livepvp/item";

        [JsonField]
        public UserPvpEventStarRecoveryStatus userPvpEventStarRecoveryStatus { get; private set; }
        /// <summary>
        /// Holds a single UserItem despite the plural name; it is not an array.
        /// </summary>
        [JsonField]
        public UserItem userItemList { get; private set; }
    }

    /// <summary>
    /// The star figures are plain counts, and eventStarRecoveryTime is a duration in seconds, not a
    /// point in time.
    /// </summary>
    public class UserPvpEventStarRecoveryStatus
    {
        // プレイヤーのイベントスター数量
        [JsonField]
        public long eventStar { get; private set; }
        // 最大イベントスター数量
        [JsonField]
        public long maxEventStar { get; private set; }
        // スター回復途中時間（秒単位）
        [JsonField]
        public long eventStarRecoveryTime { get; private set; }
    }
}
