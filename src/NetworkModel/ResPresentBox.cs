using Donuts;
using Donuts.Datas;
using Donuts.Network;
namespace NetworkModel
{
    /// <summary>
    /// プレゼントボックス
    /// </summary>
    public class ResPresentBox : BaseResponse
    {
        /// <summary> APIパス </summary>
        public static string ApiName = "present/main";

        /// <summary>
        /// プレゼントリスト
        /// </summary>
        [JsonField]
        public UserPresent[] userPresentList
        {
            get; private set;
        }
    }

    /// <summary>
    /// ユーザープレゼント
    /// </summary>
    public class UserPresent
    {
        /// <summary>
        /// ユーザープレゼントID
        /// </summary>
        [JsonField]
        public long userPresentId
        {
            get; private set;
        }

        /// <summary>
        /// プレゼント種別
        /// </summary>
        [JsonField]
        public long presentType
        {
            get; private set;
        }

        /// <summary>
        /// プレゼントID
        /// プレゼント種別がアイテム(2)だった場合　PresentItemId
        /// プレゼント種別がカード(4)だった場合　カードID
        /// プレゼント種別がスタミナ(11)だった場合　空白
        /// プレゼント種別がチャーム(12)だった場合　空白
        /// </summary>
        [JsonField]
        public long presentId
        {
            // Its meaning depends on presentType: an item id for 2, a card id for 4, and left
            // blank for 11 and 12, so it must be read together with presentType.
            get; private set;
        }

        /// <summary>
        /// プレゼント数
        /// </summary>
        [JsonField]
        public long presentNum
        {
            get; private set;
        }

        /// <summary>
        /// メッセージ
        /// </summary>
        [JsonField]
        public string message
        {
            get; private set;
        }
    }
}
