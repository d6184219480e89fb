/*
 * Carries one area's ID, progress and scout ratio plus its Scout array, all read from JSON fields
 * whose private setters keep them read-only to other classes.
 */
using Donuts.Datas;
using P31RestKit;

namespace NetworkModel
{
    public class Area
    {
        /// <summary>
        /// Empty public parameterless constructor; it sets no fields.
        /// </summary>
        public Area()
        {
        }

        /// <summary>
        /// エリアID
        /// </summary>
        [JsonField]
        public long areaId { get; private set; }

        /// <summary>
        /// 進行度 
        /// </summary>
        [JsonField]
        public long progress { get; private set; }

        /// <summary>
        /// スカウト率
        /// </summary>
        [JsonField]
        public long scoutRatio { get; private set; }

        /// <summary>
        /// スカウトリスト
        /// </summary>
        [JsonField]
        public Scout[] scoutList { get; private set; }
    }
}
