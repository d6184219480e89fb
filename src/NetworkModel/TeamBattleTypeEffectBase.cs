/*
 * One type effect: its kind plus the positions it adjusts.
 */
using Donuts.Datas;
using P31RestKit;

namespace NetworkModel
{
    public class TeamBattleTypeEffectBase
    {
        /// <summary>
        /// タイプエフェクト種別 
        /// </summary>
        [JsonField]
        public long teamEffectType { get; private set; }

        /// <summary>
        /// Each entry gives a position number with its attack and HP adjustments.
        /// </summary>
        [JsonField]
        public TeamEffectPositionBase[] positionList { get; private set; }

    }
}
