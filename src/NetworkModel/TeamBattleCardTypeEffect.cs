/*
 * Type effects for both sides of a team battle, player and rival, each as TeamBattleTypeEffectBase
 * entries listing an effect type and the positions it affects.
 */
using Donuts.Datas;
using P31RestKit;

namespace NetworkModel
{
    public class TeamBattleCardTypeEffect 
    {
        /// <summary>
        /// プレイヤー側タイプエフェクト 
        /// </summary>
        [JsonField]
        public TeamBattleTypeEffectBase[] teamBattlePlayerTypeEffectList { get; private set; }
        
        /// <summary>
        /// ライバル側タイプエフェクト 
        /// </summary>
        [JsonField]
        public TeamBattleTypeEffectBase[] teamBattleRivalTypeEffectList { get; private set; }
    }
}
