/*
 * Response for livepvp/result. It extends the regular live stage result with the shared
 * IResPvpBase fields, the match outcome for both sides, and any achievement rewards. The user's
 * side is a UserEventResult, which adds rating, rating class, points and ranking to the common
 * EventResult. The rival's side uses the plain EventResult, so only stars used, score, attack sum,
 * tension, combo and participation items are available for the rival.
 */
namespace NetworkModel
{
    using Donuts.Datas;

    /// <summary>
    /// ライブリザルト レスポンスデータ
    /// </summary>
    public class ResPvpLiveResult : ResLiveStageResult, IResPvpBase
    {
        // CAS連携用
        public static string ApiName = "livepvp/result";

        // ライブ本体の音楽ファイルの有効期限 yyyymmdd
        [JsonField]
        public long timeLimit { get; private set; }

        // 次の接続の猶予秒数
        [JsonField]
        public long nextConnectionFrame { get; private set; }

        // ユーザの強制選択アクション
        [JsonField]
        public long userNextAction { get; private set; }

        // イベント対戦リザルト
        [JsonField]
        public UserEventResult userEventResult { get; private set; }
        /// <summary>
        /// The rival's side of the match. It is typed as EventResult, so it has no rating or
        /// ranking fields.
        /// </summary>
        [JsonField]
        public EventResult rivalEventResult { get; private set; }

        // イベント対戦達成報酬
        [JsonField]
        public RewardEventAchieve[] rewardEventAchieveList { get; private set; }
    }
    /// <summary>
    /// Per-side result shared by both players; eventItemInfo is an array, so one match can award
    /// several items.
    /// </summary>
    public class EventResult
    {
        // 使用したスター数量
        [JsonField]
        public long useNumEventStar { get; private set; }
        // 対戦得点
        [JsonField]
        public long pvpScore { get; private set; }
        // ユニットの重み付き攻撃力の和
        [JsonField]
        public long unitAtkWeightedSum { get; private set; }
        // ユニットの緊張度
        [JsonField]
        public long unitTension { get; private set; }
        //最大コンボ
        [JsonField]
        public long maxCombo { get; private set; }
        //フルコンボか否か
        [JsonField]
        public bool isFullCombo { get; private set; }
        //参加賞としてのイベントアイテム情報
        [JsonField]
        public EventItemInfo[] eventItemInfo { get; private set; }
    }
    /// <summary>
    /// Rating and rating class come as before/after pairs, so a change such as 1500 to 1520 is read
    /// by comparing rating with newRating.
    /// </summary>
    public class UserEventResult : EventResult
    {
        // ユーザ勝敗結果
        [JsonField]
        public long matchResultType { get; private set; }
        // 使用前レーティング
        [JsonField]
        public long rating { get; private set; }
        // 使用後レーティング
        [JsonField]
        public long newRating { get; private set; }
        // 使用前レーティングのクラス
        [JsonField]
        public long ratingClass { get; private set; }
        // 使用後レーティングのクラス
        [JsonField]
        public long newRatingClass { get; private set; }
        // 使用後対戦得点
        [JsonField]
        public long userEventPoint { get; private set; }
        // 対戦勝敗で得たイベントポイント
        [JsonField]
        public long getUserEventPoint { get; private set; }
        // ユーザのイベント順位
        [JsonField]
        public long eventRanking { get; private set; }
    }

}
