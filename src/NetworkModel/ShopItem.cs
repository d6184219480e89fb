/*
 * A shop item ID with the long values of its sale item list.
 */
using Donuts.Datas;
using P31RestKit;

namespace NetworkModel
{
    public class ShopItem
    {
        /// <summary>
        /// ショップアイテムID
        /// </summary>
        [JsonField]
        public long shopItemId { get; private set; }
        
        /// <summary>
        /// 販売アイテムリスト
        /// </summary>
        [JsonField]
        public long[] saleItemList { get; private set; }
    }
}
