/*
 * Holds one JSON field, the action icon type, as a read-only long.
 */
using Donuts.Datas;
using P31RestKit;

namespace NetworkModel
{
    public class ActionIcon
    {
        /// <summary>
        /// アイコン種別
        /// </summary>
        [JsonField]
        public long iconType { get; private set; }
    }
}
