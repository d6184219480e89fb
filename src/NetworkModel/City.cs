using Donuts.Datas;
using P31RestKit;

namespace NetworkModel
{
    /// <summary>
    /// City entry from scout/select. Region groups normal cities into blocks of RegionDelta ids.
    /// </summary>
    public class City
    {
        /// <summary>
        /// Number of city ids per region. With 40, ids 1..40 are region 0 and ids 41..80 are region
        /// 1.
        /// </summary>
        private const int RegionDelta = 40;

        /// <summary>
        /// 都市ID
        /// </summary>
        [JsonField]
        public long cityId { get; private set; }

        /// <summary>
        /// ボススカウトID
        /// </summary>
        [JsonField]
        public long bossScoutId
        {
            // The remaining fields come from the server, and the setter is private so only the
            // JSON reader sets them.
            get;
            private set;
        }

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
        /// スカウト種類
        /// </summary>
        [JsonField]
        public long scoutKind { get; private set; }

        /// <summary>
        ///都市クリアフラグ 
        /// </summary>
        [JsonField]
        public bool clearFlg { get; private set; }

        /// <summary>
        /// イベントID
        /// </summary>
        [JsonField]
        public long eventId { get; private set; }

        /// <summary>
        /// イベント残り時間（UNIX TIME)
        /// </summary>
        [JsonField]
        public long limitTime { get; private set; }

        /// <summary>
        /// シナリオフラグ
        /// </summary>
        [JsonField]
        public bool scenarioFlg { get; private set; }

        /// <summary>
        /// エリアリスト
        /// </summary>
        [JsonField]
        public Area[] areaList{ get; private set; }

        /// <summary>
        /// 地域の取得(存在しない場合は-1)
        /// </summary>
        public int Region
        {
            // Cities whose scoutKind is not Normal have no region and return -1.
            get
            {
                // Only Normal cities are numbered by region.
                if (scoutKind != (int)ScoutKind.Normal)
                    return -1;

                // Integer division starting from id 1. For example, id 40 gives 0 and id 41 gives
                // 1. The cast to int drops any id above the int range.
                return ((int) cityId - 1) / RegionDelta;
            }
        }
    }
}
