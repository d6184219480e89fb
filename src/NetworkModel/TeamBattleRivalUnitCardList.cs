/*
 * A rival unit card: everything in TeamBattleUnitCardBase plus an order ID.
 */
using Donuts.Datas;
using P31RestKit;

namespace NetworkModel
{
    public class TeamBattleRivalUnitCardList : TeamBattleUnitCardBase
    {
        /// <summary>
        /// 順番ID
        /// </summary>
        [JsonField]
        public long orderId { get; private set; }
    }
}
