using Donuts.Datas;
using Donuts.Network;
using P31RestKit;

namespace NetworkModel
{
    /// <summary>
    /// Reply from teambattle/main. The times are UNIX values that mark entry start, battle start
    /// and end, and eventStatus says which stage the event is in.
    /// </summary>
    public class ResTeamBattleMain : BaseResponse
    {
        /// <summary>
        /// APIパス
        /// </summary>
        public static string ApiName = "teambattle/main";

        /// <summary>
        /// イベントステータス
        /// </summary>
        [JsonField]
        public long eventStatus { get; private set; }

        /// <summary>
        /// 背景画像 
        /// </summary>
        [JsonField]
        public string backGroundName { get; private set; }

        /// <summary>
        /// ランキングURL 
        /// </summary>
        [JsonField]
        public string rankingUrl { get; private set; }

        /// <summary>
        /// 報酬遷移URL 
        /// </summary>
        [JsonField]
        public string rewardUrl { get; private set; }

        /// <summary>
        /// ルール数 
        /// </summary>
        [JsonField]
        public long numRule { get; private set; }

        /// <summary>
        /// エントリー開始時間（UNIX） 
        /// </summary>
        [JsonField]
        public long entryStartTime { get; private set; }

        /// <summary>
        /// イベントバトル開始時間（UNIX） 
        /// </summary>
        [JsonField]
        public long battleStartTime { get; private set; }

        /// <summary>
        /// イベント終了時間（UNIX） 
        /// </summary>
        [JsonField]
        public long endTime { get; private set; }

        /// <summary>
        /// EVENTCP回復時間 
        /// </summary>
        [JsonField]
        public long eventCpRecoverySecond { get; private set; }

        /// <summary>
        /// 実績報告テキスト 
        /// </summary>
        [JsonField]
        public string message { get; private set; }

        /// <summary>
        /// チームバトルトップ
        /// </summary>
        [JsonField]
        public TeamBattleTop teamBattleTop { get; private set; }

        /// <summary>
        /// ユーザー状態 
        /// </summary>
        [JsonField]
        public TeamBattleUserStatus teamBattleUserStatus { get; private set; }
    }
}
