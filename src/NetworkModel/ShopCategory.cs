/*
 * One shop category code with the ShopItem entries sold under it; ResShopMain returns an array of
 * these.
 */
using Donuts.Datas;
using P31RestKit;

namespace NetworkModel
{
    public class ShopCategory
    {
        /// <summary>
        /// ショップカテゴリ
        /// </summary>
        [JsonField]
        public long shopCategory { get; private set; }
        
        /// <summary>
        /// ショップアイテムリスト
        /// </summary>
        [JsonField]
        public ShopItem[] shopItemList { get; private set; }



    }
}
