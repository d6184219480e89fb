using Donuts.Datas;
using P31RestKit;

namespace NetworkModel
{
    /// <summary>
    /// Card state after a solo stage, including the level, experience and stats it now has.
    /// </summary>
    public class UserCardForSoloStageResult
    {
        /// <summary>
        ///    ユーザーカードID
        /// </summary>
        [JsonField]
        public long userCardId { get; private set; }
        
        /// <summary>
        /// カードID
        /// </summary>
        [JsonField]
        public long cardId { get; private set; }
        
        /// <summary>
        /// レベル
        /// </summary>
        [JsonField]
        public long level { get; private set; }
        
        /// <summary>
        /// カードの所持経験値
        /// </summary>
        [JsonField]
        public long exp { get; private set; }
        
        /// <summary>
        ///  カード体力
        /// </summary>
        [JsonField]
        public long hp { get; private set; }
        
        /// <summary>
        /// カード攻撃力
        /// </summary>
        [JsonField]
        public long atk { get; private set; }
    }
}
