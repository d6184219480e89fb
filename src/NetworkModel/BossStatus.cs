/*
 * Holds one read-only long from JSON, the boss party ID described on the property below.
 */
using Donuts.Datas;
using P31RestKit;

namespace NetworkModel
{
    public class BossStatus 
    {
        /// <summary>
        /// スカウトすべきパーティーID 
        /// </summary>
        /// <remarks>
        /// 討伐済みの場合は、バトルで使用する敵リストのIDになります
        /// </remarks>
        [JsonField]
        public long scoutBossPartyId { get; private set; }
        
    }
}
