/*
 * Response for the limited shop main API: the user's creation time plus the list of
 * ShopLimitedItem entries, each carrying its own price, sale end time, purchase flag and image
 * paths.
 */
using Donuts.Datas;
using Donuts.Network;
using P31RestKit;

namespace NetworkModel
{
    public class ResShopLimitedMain : BaseResponse
    {
        /// <summary>
        /// APIパス
        /// </summary>
        public static string ApiName = "shop/limited/main";
        
        /// <summary>
        /// ユーザー作成日時
        /// </summary>
        [JsonField]
        public long userCreateTime { get; private set; }
        
        /// <summary>
        /// 期間限定ショップアイテムリスト
        /// </summary>
        [JsonField]
        public ShopLimitedItem[] shopLimitedItemList { get; private set; }
    }
}
