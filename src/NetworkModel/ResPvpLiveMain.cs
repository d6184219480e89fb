/*
 * Response for livepvp/main, carrying one PvpEventInfo that bundles the event schedule and open
 * state, ranking and reward links, event star recovery settings, scenario (AP) information,
 * candidate charts and the user's own event standing. The nested types are data holders with
 * private setters, so their values come from the response and are only read afterwards. Several
 * inherit from base types, such as AutoAdvInfo from AdvInfoBase and UserPvPEventStatus from
 * ResPvpUserEventStatusBase, so their full field set includes the base members.
 */
namespace NetworkModel
{
    using Donuts.Datas;

    /// <summary>
    /// pvp main レスポンス
    /// </summary>
    public class ResPvpLiveMain : Donuts.Network.BaseResponse
    {

        // CAS連携用
        public static string ApiName = "livepvp/main";
        [JsonField]
        public PvpEventInfo pvpEventInfo { get; private set; }
    }

    /// <summary>
    /// StartTime and EndTime are 12-digit yyyymmddhhmm numbers, so comparing them as plain long
    /// values keeps chronological order. autoAdvInfo is a single entry, while eventAdvInfo is an
    /// array whose entries also carry isPlayable.
    /// </summary>
    public class PvpEventInfo
    {
        // イベント番号
        [JsonField]
        public long pvpEventNumber { get; private set; }
        // イベント開始時間 yyyymmddhhmm
        [JsonField]
        public long StartTime { get; private set; }
        // イベント終了時間 yyyymmddhhmm
        [JsonField]
        public long EndTime { get; private set; }
        // 開催状態
        [JsonField]
        public bool isOpenEvent { get; private set; }
        // ランキングページのURL
        [JsonField]
        public string rankingUrl { get; private set; }
        // 報酬一覧ページのURL
        [JsonField]
        public string rewardUrl { get; private set; }
        // ルール表示数（0:非表示 1以上：表示）
        [JsonField]
        public long numRule { get; private set; }
        // 背景素材名
        [JsonField]
        public string backGroundName { get; private set; }
        // イベントスターの回復間隔（秒）
        [JsonField]
        public long eventStarRecoverySecond { get; private set; }
        // イベントスター回復アイテム種別
        [JsonField]
        public long resourceType { get; private set; }
        // イベントスター回復アイテム保有数
        [JsonField]
        public long resourceNum { get; private set; }
        // 通常AP情報
        [JsonField]
        public AutoAdvInfo autoAdvInfo { get; private set; }
        // イベントAP情報
        [JsonField]
        public EventAdvInfo[] eventAdvInfo { get; private set; }
        // メッセージ
        [JsonField]
        public string message { get; private set; }
        //対戦候補楽曲情報
        [JsonField]
        public CandidateChart[] candidateChartList { get; private set; }
        //ユーザの対象イベント状態
        [JsonField]
        public UserPvPEventStatus userPvPEventStatus { get; private set; }
    }

    /// <summary>
    /// Adds the partial recovery time, event points, ranking and next reward to the members
    /// inherited from ResPvpUserEventStatusBase. nextRewardList holds one NextReward object, not an
    /// array.
    /// </summary>
    public class UserPvPEventStatus : ResPvpUserEventStatusBase
    {
        // スター回復途中時間
        [JsonField]
        public long eventStarRecoveryTime { get; private set; }

        // ユーザのイベントポイント
        [JsonField]
        public long numEventPoint { get; private set; }

        // ユーザのイベント順位
        [JsonField]
        public long userEventRanking { get; private set; }

        //次の報酬リスト
        [JsonField]
        public NextReward nextRewardList { get; private set; }
    }
    /// <summary>
    /// Pairs a result type code with a count. The meaning of each code is not defined here.
    /// </summary>
    public class MatchResultInfo
    {
        //勝敗結果
        [JsonField]
        public long matchResultType { get; private set; }
        //勝敗数
        [JsonField]
        public long matchResultNum { get; private set; }
    }
    /// <summary>
    /// One reward step. The three reward fields describe the prize, and border is the star
    /// threshold that must be reached for it.
    /// </summary>
    public class NextReward
    {
        //必要スター数
        [JsonField]
        public long border { get; private set; }
        //報酬種別
        [JsonField]
        public long rewardType { get; private set; }
        //報酬ID
        [JsonField]
        public long rewardID { get; private set; }
        //報酬数
        [JsonField]
        public long rewardNum { get; private set; }
    }
    /// <summary>
    /// Appears as the entries of EventResult.eventItemInfo, the participation award for each side
    /// of a match.
    /// </summary>
    public class EventItemInfo
    {
        //回復アイテムID
        [JsonField]
        public long recoveryItemId { get; private set; }
        //回復アイテム数
        [JsonField]
        public long numRecoveryItem { get; private set; }
    }
    /// <summary>
    /// A chart offered as a match candidate, identified by musicId and labelled by chartName.
    /// </summary>
    public class CandidateChart
    {
        //楽曲ID
        [JsonField]
        public long musicId { get; private set; }
        //譜面名
        [JsonField]
        public string chartName { get; private set; }
    }
    /// <summary>
    /// Extends AutoAdvInfo, so each event entry has the three scenario numbers plus isPlayable.
    /// </summary>
    public class EventAdvInfo : AutoAdvInfo
    {
        //プレイ可能かどうか
        [JsonField]
        public bool isPlayable { get; private set; }
    }
    /// <summary>
    /// Uses three fixed scenario number slots rather than an array, on top of the AdvInfoBase
    /// members.
    /// </summary>
    public class AutoAdvInfo : AdvInfoBase
    {
        //シナリオ番号1
        [JsonField]
        public long scenarioFirstNum { get; private set; }
        //シナリオ番号2
        [JsonField]
        public long scenarioSecondNum { get; private set; }
        //シナリオ番号3
        [JsonField]
        public long scenarioThirdNum { get; private set; }
    }
}
