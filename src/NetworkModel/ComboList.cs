using Donuts.Datas;
using P31RestKit;

namespace NetworkModel
{
    /// <summary>
    /// コンボリスト
    /// </summary>
    public class ComboList
    {
        /// <summary>
        /// プレイヤーコンボリスト
        /// </summary>
        [JsonField]
        public Combo[] playerComboList { get; private set; }
        
        /// <summary>
        /// エネミーコンボリスト
        /// </summary>
        [JsonField]
        public Combo[] enemyComboList { get; private set; }
    }
}
