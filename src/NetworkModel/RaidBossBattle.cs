/*
 * Pairs a raid battle ID with its nested RaidBoss; ResScoutCheck returns this as raidBossBattle.
 */
using Donuts.Datas;
using P31RestKit;

namespace NetworkModel
{
    public class RaidBossBattle
    {
        /// <summary>
        /// レイドバトルID
        /// </summary>
        [JsonField]
        public long raidBattleId { get; private set; }

        /// <summary>
        /// レイドボス
        /// </summary>
        [JsonField]
        public RaidBoss raidBoss { get; private set; }
    }
}
