/*
 * User status after a solo stage: studio rank, total fans, card capacity and item capacity,
 * returned as ResSoloStageResult.userStatus.
 */
using Donuts.Datas;
using P31RestKit;

namespace NetworkModel
{
    public class UserStatusForSoloStageResult
    {
        /// <summary>
        /// ランク
        /// </summary>
        [JsonField]
        public long studioRank { get; private set; }
        
        /// <summary>
        /// ファン
        /// </summary>
        [JsonField]
        public long totalFan { get; private set; }
        
        /// <summary>
        /// カード所持可能数
        /// </summary>
        [JsonField]
        public long maxCardNum { get; private set; }
        
        /// <summary>
        /// アイテム所持制限数
        /// </summary>
        [JsonField]
        public long maxDormitoryNum { get; private set; }
    }
}
