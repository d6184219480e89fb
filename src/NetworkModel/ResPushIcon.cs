using Donuts;
using Donuts.Datas;
using Donuts.Network;
namespace NetworkModel
{
    /// <summary>
    /// アイコンPush
    /// </summary>
    public class ResPushIcon : BaseResponse
    {
        /// <summary> APIパス </summary>
        public static string ApiName = "scout/icon";

        /// <summary>
        /// 発火中のフィーバーの残り時間(過去経緯を想定して設定)
        /// </summary>
        [JsonField]
        public long feverTime { get; private set; }
        /// <summary>
        /// ニコメールメッセージ
        /// </summary>
        [JsonField]
        public NicoMessage nicoMessage { get; private set; }
        /// <summary>
        /// アイドルメール情報
        /// </summary>
        [JsonField]
        public IdolMail idolMail { get; private set; }
        /// <summary>
        /// ユーザカード一覧
        /// </summary>
        [JsonField]
        public UserCardForPushIcon[] userCardList { get; private set; }
        /// <summary>
        /// ユーザアイコン情報
        /// </summary>
        [JsonField]
        public UserIcon userIcon { get; private set; }
        /// <summary>
        /// 回復した正の研磨ポイント
        /// </summary>
        [JsonField]
        public long staminaRecoveryPoint { get; private set; }
        /// <summary>
        /// 回復した正のコミュニケーションポイント
        /// </summary>
        [JsonField]
        public long charismaRecoveryPoint { get; private set; }
        /// <summary>
        /// ユーザステータス情報
        /// </summary>
        [JsonField]
        public UserStatusForPushIcon userStatus { get; private set; }
    }

    /// <summary>
    /// ユーザステータス情報
    /// </summary>
    public class UserStatusForPushIcon
    {
        /// <summary>
        /// レベル
        /// </summary>
        [JsonField]
        public long level { get; private set; }
        /// <summary>
        /// プロデュースポイント（スタミナポイント）
        /// </summary>
        [JsonField]
        public long stamina { get; private set; }
        /// <summary>
        /// Pファンポイント（コミュニケーションポイント）
        /// </summary>
        [JsonField]
        public long charisma { get; private set; }
        /// <summary>
        /// プロデュースポイント（スタミナポイント）の回復時間(sec)
        /// </summary>
        [JsonField]
        public long staminaRecoveryTime { get; private set; }
        /// <summary>
        /// Pファンポイント（コミュニケーションポイント）の回復時間(sec)
        /// </summary>
        [JsonField]
        public long charismaRecoveryTime { get; private set; }
        /// <summary>
        /// フレンドの最大数
        /// </summary>
        [JsonField]
        public long maxFriendNum { get; private set; }
        /// <summary>
        /// 経験値(ステータスポイント不要)
        /// </summary>
        [JsonField]
        public long exp { get; private set; }
        /// <summary>
        /// 次のレベルまでに必要な経験値
        /// </summary>
        [JsonField]
        public long nextLvExp { get; private set; }
    }

    /// <summary>
    /// ユーザカード情報
    /// </summary>
    public class UserCardForPushIcon
    {
        /// <summary>
        /// ユーザカードID
        /// </summary>
        [JsonField]
        public long userCardId { get; private set; }
        /// <summary>
        /// カードID
        /// </summary>
        [JsonField]
        public long cardId { get; private set; }
        /// <summary>
        /// カードレベル
        /// </summary>
        [JsonField]
        public long level { get; private set; }
        /// <summary>
        /// 経験値
        /// ※ステータスにはない
        /// </summary>
        [JsonField]
        public long exp { get; private set; }
        /// <summary>
        /// HP加算値
        /// </summary>
        [JsonField]
        public long hp { get; private set; }
        /// <summary>
        /// ATK加算値
        /// </summary>
        [JsonField]
        public long atk { get; private set; }
    }
}
