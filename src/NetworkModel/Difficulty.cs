/*
 * Records one difficulty level's ID with its best score and best rank; UserSoloRecord holds an
 * array of these for each solo song.
 */
using Donuts.Datas;
using P31RestKit;

namespace NetworkModel
{
    public class Difficulty
    {
        /// <summary>
        /// 難易度ID
        /// </summary>
        [JsonField]
        public long difficulty { get; private set; }
        
        /// <summary>
        /// ハイスコア
        /// </summary>
        [JsonField]
        public long highScore { get; private set; }
        
        /// <summary>
        /// 最高ランク
        /// </summary>
        [JsonField]
        public long highRank { get; private set; }
    }
}
