/*
 * Battle details nested in ResTeamBattleFight: a separate TeamBattleUnitStatus for the user's
 * units and for the rival's, giving total attack, total HP and HP after the fight, plus player
 * combos and both sides' type effects.
 */
using Donuts.Datas;
using P31RestKit;

namespace NetworkModel
{
    public class TeamBattleFightInfo
    {
        /// <summary>
        /// 自分のチームのユニット情報 
        /// </summary>
        [JsonField]
        public TeamBattleUnitStatus teamBattleUserUnitStatus { get; private set; }
        
        /// <summary>
        /// 敵のチームのユニット情報 
        /// </summary>
        [JsonField]
        public TeamBattleUnitStatus teamBattleRivalUnitStatus { get; private set; }
        
        /// <summary>
        /// コンボ 
        /// </summary>
        [JsonField]
        public ComboForTeamBattleFightInfo combo { get; private set; }
        
        /// <summary>
        /// タイプ効果 
        /// </summary>
        [JsonField]
        public TeamBattleCardTypeEffect teamBattleCardTypeEffect { get; private set; }

        
    }
}
