using Donuts.Datas;
using Donuts.Network;
using P31RestKit;

namespace NetworkModel
{
    /// <summary>
    /// ショップ結果レスポンス
    /// </summary>
    public class ResShopResult : BaseResponse
    {
        /// <summary>
        /// APIパス
        /// </summary>
        public static string ApiName = "shop/result";
        
        /// <summary>
        /// ユーザーステータス
        /// </summary>
        [JsonField]
        public UserStatusForShopResult userStatus { get; private set; }
        
        /// <summary>
        /// ユーザーアイテムリスト
        /// </summary>
        [JsonField]
        public UserItem[] userItemList { get; private set; }
    }
}
