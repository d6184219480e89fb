/*
 * Wraps the player combo array that TeamBattleFightInfo exposes as its combo field.
 */
using Donuts.Datas;
using P31RestKit;

namespace NetworkModel
{
    public class ComboForTeamBattleFightInfo
    {
        /// <summary>
        /// プレイヤーコンボリスト 
        /// </summary>
        [JsonField]
        public PlayerComboForCombo[] playerComboList { get; private set; }
    }
}
