/*
 * Response for livepvp/preparation. Like the start and result responses, it implements IResPvpBase
 * and carries timeLimit, nextConnectionFrame and userNextAction. It also returns a session ID and
 * event status for both the user and the rival. RivalPvpEventStatus looks up the rival's leader
 * card lazily and exposes its face image ID and live card type.
 */
namespace NetworkModel
{
    using Donuts.Datas;

    /// <summary>
    /// ライブ 準備 レスポンスデータ
    /// </summary>
    public class ResPvpLivePreparation : Donuts.Network.BaseResponse , IResPvpBase
    {
        // CAS連携用
        public static string ApiName = "livepvp/preparation";

        // ライブ本体の音楽ファイルの有効期限 yyyymmdd
        [JsonField]
        public long timeLimit { get; private set; }

        // 次の接続の猶予秒数
        [JsonField]
        public long nextConnectionFrame { get; private set; }

        // ユーザの強制選択アクション
        [JsonField]
        public long userNextAction { get; private set; }
        // セッションID
        [JsonField]
        public long SessionId { get; private set; }
        // ユーザのユーザイベントステータス
        [JsonField]
        public UserPvpEventStarStatus userPvpEventStarStatus { get; private set; }
        // 対戦相手のユーザイベントステータス
        [JsonField]
        public RivalPvpEventStatus rivalPvpEventStatus { get; private set; }
    }

    public class RivalPvpEventStatus : ResPvpUserEventStatusBase , ILiveStageIcon
    {
        // 対象ユーザの対戦種別
        [JsonField]
        public long rivalType { get; private set; }

        // 対戦相手ID
        [JsonField]
        public long UserId { get; private set; }

        // 対戦相手名
        [JsonField]
        public string UserName { get; private set; }

        // 対戦相手レベル
        [JsonField]
        public long Level { get; private set; }

        // 対戦相手ユニットリーダーのカードID
        [JsonField]
        public long unitLeaderCardId { get; private set; }

        // 対戦相手のイベント順位
        [JsonField]
        public long eventRanking { get; private set; }
        // 評価メッセージ コメントテーブルからコメントを引く
        [JsonField]
        public long rivalCommentId { get; private set; }

        /// <summary>
        /// Cache for the leader card lookup; null means no card has been found yet.
        /// </summary>
        private CardMaster master = null;
        public CardMaster Master
        {
            get
            {
                // If GetByPK yields null, the cache stays empty and every later access repeats the
                // lookup.
                if (master == null)
                {
                    master = CardMaster.GetByPK(unitLeaderCardId);
                }
                return master;
            }
        }

        /// <summary>
        /// faceId and CardType both read through Master, so they trigger the lookup on first use
        /// and depend on it finding a card.
        /// </summary>
        public long faceId { get { return Master.FacialImageId; } }
        public LiveCardType CardType
        {
            get
            {
                return Master.CardTypeMaster.LiveCardType;
            }
        }
    }

    /// <summary>
    /// Adds nothing to ResPvpEventStatus. It only gives the user's status its own type, on a
    /// different base from the rival's.
    /// </summary>
    public class UserPvpEventStarStatus : ResPvpEventStatus
    {
    }
}
