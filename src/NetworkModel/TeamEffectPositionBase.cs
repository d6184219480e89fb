/*
 * One position touched by a type effect: the unit's placement number and the attack and HP
 * adjustments applied there.
 */
using Donuts.Datas;
using P31RestKit;

namespace NetworkModel
{
    public  class TeamEffectPositionBase
    {
        /// <summary>
        /// ユニットの配置順番 
        /// </summary>
        [JsonField]
        public long num { get; private set; }

        /// <summary>
        /// 攻撃力補正 
        /// </summary>
        [JsonField]
        public long effectAtk { get; private set; }

        /// <summary>
        /// 体力補正
        /// </summary>
        [JsonField]
        public long effectHP { get; private set; }
    }
}
