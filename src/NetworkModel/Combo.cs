using Donuts.Datas;
using P31RestKit;

namespace NetworkModel
{
    /// <summary>
    /// コンボ
    /// </summary>
    public class Combo
    {
        /// <summary>
        /// コンボID
        /// </summary>
        [JsonField]
        public long comboId { get; private set; }
        
        /// <summary>
        /// 位置リスト
        /// </summary>
        [JsonField]
        public long[] positionList { get; private set; }

        /// <summary>
        /// ヒットポイント効果
        /// </summary>
        [JsonField]
        public long effectHp { get; private set; }
    }
}
