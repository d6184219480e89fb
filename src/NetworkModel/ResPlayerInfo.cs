using Donuts.Network;
using Donuts.Datas;
namespace NetworkModel
{
    /// <summary>
    /// 自プレイヤー詳細
    /// </summary>
    public class ResPlayerInfo : BaseResponse
    {
        /// <summary> APIパス </summary>
        public static string ApiName = "player/main";

        // #---- プレイヤートップ ----#
        /// <summary>
        /// ユーザステータス情報
        /// </summary>
        [JsonField]
        public UserStatusForPlayerInfo userStatus
        {
            // A derived status type, so this reply carries the point fields of
            // UserStatusForPointChange plus the fields declared below.
            get; private set;
        }
    }

    /// <summary>
    /// ユーザステータス情報
    /// </summary>
    public class UserStatusForPlayerInfo : UserStatusForPointChange
    {
        /// <summary>
        /// 「LVが上がるまでの経験値」
        /// </summary>
        [JsonField]
        public long nextLvExp
        {
            // Inherits stamina, charisma, their maximums and recovery times from
            // UserStatusForPointChange; only the fields below are added.
            get; private set;
        }

        /// <summary>
        /// 「スタジオランクが上がるまでの経験値」
        /// </summary>
        [JsonField]
        public long nextRankExp
        {
            get; private set;
        }

        /// <summary>
        /// ステータスポイント
        /// </summary>
        [JsonField]
        public long statusPoint
        {
            get; private set;
        }

        /// <summary>
        /// プロデューサーの抱負
        /// </summary>
        [JsonField]
        public string comment
        {
            get; private set;
        }

        /// <summary>
        /// プレイヤー固有のコード
        /// </summary>
        [JsonField]
        public string userCode
        {
            get; private set;
        }
    }
}
