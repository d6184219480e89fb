using Donuts.Datas;
using P31RestKit;

namespace NetworkModel
{
    /// <summary>
    /// Item dropped by a scout step. collectionCompFlg is used only for card drops.
    /// collectionCompCount is used only for bromide drops and is set only when the collection is
    /// completed.
    /// </summary>
    public class Drop
    {
        /// <summary>
        /// アイテム種別
        /// </summary>
        [JsonField]
        public long dropType { get; private set; }

        /// <summary>
        /// アイテムID
        /// </summary>
        [JsonField]
        public long dropId { get; private set; }

        /// <summary>
        /// 図鑑完成フラグ
        /// </summary>
        /// <remarks>
        /// カードドロップのみ利用
        /// </remarks>
        [JsonField]
        public bool collectionCompFlg { get; private set; }
        
        /// <summary>
        /// ブロマイド枚数
        /// </summary>
        /// <remarks>
        /// ブロマイドの場合利用(図鑑完成時のみブロマイドドロップ時に発生)
        /// </remarks>
        [JsonField]
        public long collectionCompCount { get; private set; }
    }
}
