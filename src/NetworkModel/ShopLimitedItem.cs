/*
 * Limited-time shop entry from JSON that plugs into the GachaLikeItem base by overriding its three
 * image-path properties. ID, name, sale end time, price and a can-buy flag come straight from the
 * response. The menu and banner overrides return the _normal path fields unchanged, while the web
 * view button path is fixed.
 */
using Donuts.Datas;
using P31RestKit;

namespace NetworkModel
{
    public class ShopLimitedItem : GachaLikeItem
    {
        /// <summary>
        /// 期間限定ショップアイテムID
        /// </summary>
        [JsonField]
        public long shopItemId { get; private set; }
        
        /// <summary>
        /// 期間限定ショップアイテム名
        /// </summary>
        [JsonField]
        public string name { get; private set; }
        
        /// <summary>
        /// 販売終了日時
        /// </summary>
        [JsonField]
        public long salesTimeLimit { get; private set; }
        
        /// <summary>
        /// メニューボタン画像リンク
        /// </summary>
        [JsonField]
        public string menuButtonPath_normal { get; private set; }
        
        /// <summary>
        /// バナー画像リンク
        /// </summary>
        [JsonField]
        public string bannerPath_normal { get; private set; }
        
        /// <summary>
        /// 購入可能かどうかフラグ
        /// </summary>
        [JsonField]
        public bool canBuy { get; private set; }

        /// <summary>
        /// 価格
        /// </summary>
        [JsonField]
        public long price { get; private set; }
        
        /// <summary>
        /// ボタンの画像パス
        /// </summary>
        public override string MenuPath
        {
            // Passes the deserialized field through with no fallback.
            get { return menuButtonPath_normal; }
        }

        /// <summary>
        /// バナーの画像パス
        /// </summary>
        public override string BannerPath
        {
            // Same pass-through as MenuPath, using the banner field.
            get { return bannerPath_normal; }
        }

        /// <summary>
        /// WebViewの遷移時に出てくるボタンの画像パス
        /// </summary>
        public override string WebViewButtonPath
        {
            // The same file name for every limited shop item; nothing from the response changes
            // it.
            get { return "ltdshop_content_info.png"; }
        }
    }
}
