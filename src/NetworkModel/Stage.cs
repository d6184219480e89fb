using Donuts.Datas;
using P31RestKit;

namespace NetworkModel
{
    /// <summary>
    /// ステージリスト
    /// </summary>
    public class Stage
    {
        /// <summary>
        /// ステージ種別
        /// </summary>
        [JsonField]
        public long stageType { get; private set; }

        /// <summary>
        /// バナー画像リンク
        /// </summary>
        [JsonField]
        public string bannerPath { get; private set; }

        /// <summary>
        /// 説明文
        /// </summary>
        [JsonField]
        public string description { get; private set; }
    }
}
