using Donuts.Datas;
using Donuts.Network;
using P31RestKit;

namespace NetworkModel
{
    /// <summary>
    /// Reply from solo/result. The before* fields are values from before the stage, and the get*
    /// fields are the amounts gained, so the screen can animate from one to the other. The MAX
    /// flags show when a value hit its cap.
    /// </summary>
    public class ResSoloStageResult :BaseResponse
    {
        /// <summary>
        /// APIパス
        /// </summary>
        public static string ApiName = "solo/result";

        /// <summary>
        /// ランク
        /// </summary>
        [JsonField]
        public long rank { get; private set; }

        /// <summary>
        /// 獲得親密度
        /// </summary>
        [JsonField]
        public long getintimatePoint { get; private set; }

        /// <summary>
        /// 獲得ファン
        /// </summary>
        [JsonField]
        public long getFanNum { get; private set; }

        /// <summary>
        /// 親密度
        /// </summary>
        [JsonField]
        public long beforeIntimatePoint { get; private set; }

        /// <summary>
        /// ファン
        /// </summary>
        [JsonField]
        public long beforeFanNum { get; private set; }

        /// <summary>
        /// ファン数
        /// </summary>
        [JsonField]
        public long beforeTotalFan { get; private set; }

        /// <summary>
        /// 親密度MAXフラグ
        /// </summary>
        [JsonField]
        public bool intimateMaxFlg { get; private set; }

        /// <summary>
        /// ファン数MAXフラグ
        /// </summary>
        [JsonField]
        public bool fanMaxFlg { get; private set; }

        /// <summary>
        /// スタジオランクアップフラグ
        /// </summary>
        [JsonField]
        public bool rankUpFlg { get; private set; }

        /// <summary>
        /// ハイスコア更新フラグ
        /// </summary>
        [JsonField]
        public bool newRecordFlg { get; private set; }

        /// <summary>
        /// 発生イベントID
        /// </summary>
        [JsonField]
        public long intimateEventId { get; private set; }

        /// <summary>
        /// ユーザーキャラクター
        /// </summary>
        [JsonField]
        public UserCharacterForSoloStageResult userCharacter { get; private set; }

        /// <summary>
        /// ユーザーカードリスト
        /// </summary>
        [JsonField]
        public UserCardForSoloStageResult[] userCardList { get; private set; }

        /// <summary>
        /// ユーザーステータス
        /// </summary>
        [JsonField]
        public UserStatusForSoloStageResult userStatus { get; private set; }

        /// <summary>
        /// ユーザー報酬リスト
        /// </summary>
        [JsonField]
        public RewardForSoloStageResult[] rewardList { get; private set; }
    }
}
