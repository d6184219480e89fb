/*
 * Three user icon values, icon1 to icon3, read as longs; ResScoutMain and ResScoutNext expose this
 * through their UserIcon property.
 */
using Donuts.Datas;
using P31RestKit;

namespace NetworkModel
{
    public class UserIcon
    {
        /// <summary>
        /// ユーザーアイコン1 
        /// </summary>
        [JsonField]
        public long icon1 { get; private set; }
        
        /// <summary>
        /// ユーザーアイコン2 
        /// </summary>
        [JsonField]
        public long icon2 { get; private set; }
        
        /// <summary>
        /// ユーザーアイコン3
        /// </summary>
        [JsonField]
        public long icon3 { get; private set; }
    }
}
