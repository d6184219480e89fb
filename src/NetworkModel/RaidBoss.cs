/*
 * Holds one boss member ID from JSON; RaidBossBattle nests it as raidBoss.
 */
using Donuts.Datas;
using P31RestKit;

namespace NetworkModel
{
    public class RaidBoss
    {
        /// <summary>
        /// ボスメンバーID
        /// </summary>
        /// <remarks>
        /// 複数種類のボスが出現するイベントに対応するためにいくつかの種類のボスのIDを取るようにしています。
        /// </remarks>
        [JsonField]
        public long bossMemberId1 { get; private set; }
    }
}
