/*
 * Totals for one side's unit in a team battle: summed attack, summed HP, and the HP left after the
 * fight; TeamBattleFightInfo holds one per side.
 */
using Donuts.Datas;
using P31RestKit;

namespace NetworkModel
{
    public class TeamBattleUnitStatus 
    {
        /// <summary>
        /// ユニット編成における合計攻撃力 
        /// </summary>
        [JsonField]
        public long unitTotalAtk { get; private set; }

        /// <summary>
        /// ユニット編成における合計体力 
        /// </summary>
        [JsonField]
        public long unitTotalHp { get; private set; }
        
        /// <summary>
        /// 戦闘後のユニット編成体力 
        /// </summary>
        [JsonField]
        public long afterUnitHp { get; private set; }
    }
}
