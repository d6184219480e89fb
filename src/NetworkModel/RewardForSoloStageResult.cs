/*
 * One reward from a solo stage result: a reward type, the ID within that type, and the count
 * granted; ResSoloStageResult holds an array of these.
 */
using Donuts.Datas;
using P31RestKit;

namespace NetworkModel
{
    public class RewardForSoloStageResult
    {
        /// <summary>
        /// 報酬種類
        /// </summary>
        [JsonField]
        public long rewardType { get; private set; }
    
        /// <summary>
        /// 報酬ID
        /// </summary>
        [JsonField]
        public long rewardId { get; private set; }
    
        /// <summary>
        /// 報酬数
        /// </summary>
        [JsonField]
        public long rewardNum { get; private set; }
    }
}
