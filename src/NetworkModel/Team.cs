/*
 * A team number and its BattleCard list; Unit treats the first card of the first team as its
 * leader.
 */
using Donuts.Datas;
using P31RestKit;

namespace NetworkModel
{
    public class Team
    {
        [JsonField]
        public long no { get; private set; }
        
        /// <summary>
        /// カードリスト
        /// </summary>
        [JsonField]
        public BattleCard[] cardList { get; private set; }
    }
}
