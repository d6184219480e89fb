/*
 * Holds one card ID from JSON; Team lists these in cardList.
 */
using Donuts.Datas;
using P31RestKit;

namespace NetworkModel
{
    public class BattleCard
    {
        /// <summary>
        /// カードID
        /// </summary>
        [JsonField]
        public long cardId { get; private set; }
    }
}
