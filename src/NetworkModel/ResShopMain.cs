/*
 * Response for the shop main API: shop categories, each with its own ShopItem list, and a flag for
 * whether the limited-time shop is unlocked.
 */
using Donuts.Datas;
using Donuts.Network;
using P31RestKit;

namespace NetworkModel
{
    public class ResShopMain : BaseResponse
    {
        /// <summary>
        /// APIパス
        /// </summary>
        public static string ApiName = "shop/main";
        
        /// <summary>
        /// ショップカテゴリリスト
        /// </summary>
        [JsonField]
        public ShopCategory[] shopCategoryList { get; private set; }
        
        /// <summary>
        /// 期間限定ショップの解放フラグ
        /// </summary>
        [JsonField]
        public bool isLimitedShop { get; private set; }
    }
}
