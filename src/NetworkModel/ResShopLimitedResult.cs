using Donuts.Datas;
using Donuts.Network;
using P31RestKit;

namespace NetworkModel
{
    /// <summary>
    /// 期間限定ショップ結果レスポンス
    /// </summary>
    public class ResShopLimitedResult : BaseResponse
    {
        /// <summary>
        /// APIパス
        /// </summary>
        public static string ApiName = "shop/limited/result";
        
        /// <summary>
        /// ユーザーステータス
        /// </summary>
        [JsonField]
        public UserStatusFor7thCoinMain userStatus { get; private set; }
    }
}
