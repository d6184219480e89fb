using Donuts.Datas;
using P31RestKit;

namespace NetworkModel
{
    /// <summary>
    /// Scout data in a scout/next reply. It has the same fields as Scout plus areaId, and it has no
    /// master lookup.
    /// </summary>
    public class ScoutForScoutNext
    {
        /// <summary>
        /// スカウトID
        /// </summary>
        /// <remarks>
        /// 必須
        /// </remarks>
        [JsonField]
        public long scoutId { get; private set; }
        
        /// <summary>
        /// エリアID
        /// </summary>
        [JsonField]
        public long areaId { get; private set; }
        
        /// <summary>
        /// 進行度
        /// </summary>
        [JsonField]
        public long progress { get; private set; }
        
        /// <summary>
        /// アイテム１獲得（フレンド：初登場のアイドル）
        /// </summary>
        [JsonField]
        public bool getItem1 { get; private set; }
        
        /// <summary>
        /// アイテム２獲得（エナジードリンク）
        /// </summary>
        [JsonField]
        public bool getItem2 { get; private set; }
        
        /// <summary>
        /// アイテム３獲得（栄養ドリンク）
        /// </summary>
        [JsonField]
        public bool getItem3 { get; private set; }
    }
}
