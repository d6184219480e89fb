/*
 * One solo song ID with its per-difficulty records; ResSoloStageMain returns an array of these.
 */
using Donuts.Datas;
using P31RestKit;

namespace NetworkModel
{
    public class UserSoloRecord
    {
        /// <summary>
        /// ソロライブ曲ID
        /// </summary>
        [JsonField]
        public long soloMusicId { get; private set; }
        
        /// <summary>
        /// ソロ難易度リスト
        /// </summary>
        [JsonField]
        public Difficulty[] difficultyList { get; private set; }
    }
}
