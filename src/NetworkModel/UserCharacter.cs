using Donuts.Datas;
using P31RestKit;

namespace NetworkModel
{
    /// <summary>
    /// ユーザーキャラクター
    /// </summary>
    public class UserCharacter
    {
        /// <summary>
        /// キャラクターID
        /// </summary>
        [JsonField]
        public long characterId { get; private set; }
        
        /// <summary>
        /// 親密度
        /// </summary>
        [JsonField]
        public long intimatePoint { get; private set; }

        /// <summary>
        /// 最大親密度
        /// </summary>
        [JsonField]
        public long maxIntimatePoint { get; private set; }

        /// <summary>
        /// ファン数
        /// </summary>
        [JsonField]
        public long fanNum { get; private set; }

        /// <summary>
        /// 最大ファン数
        /// </summary>
        [JsonField]
        public long maxFanNum { get; private set; }
    }
}
