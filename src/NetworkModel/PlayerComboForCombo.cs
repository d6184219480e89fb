/*
 * Pairs a combo ID with the Position objects where it occurs; ComboForTeamBattleFightInfo holds an
 * array of these for the player side.
 */
using Donuts.Datas;
using P31RestKit;

namespace NetworkModel
{
    public class PlayerComboForCombo
    {
        /// <summary>
        /// コンボID 
        /// </summary>
        [JsonField]
        public long comboId { get; private set; }

        /// <summary>
        /// コンボが発生するポジション
        /// </summary>
        [JsonField]
        public Position[] positionList { get; private set; }

        
    }
}
