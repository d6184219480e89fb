using Donuts.Datas;
using P31RestKit;

namespace NetworkModel
{
    /// <summary>
    /// Scout check status. It adds level, money, caps and experience to the point fields of
    /// UserStatusForPointChange.
    /// </summary>
    public class UserStatusForScoutCheck : UserStatusForPointChange
    {
        /// <summary>
        /// ユーザーレベル
        /// </summary>
        [JsonField]
        public long level { get; private set; }

        /// <summary>
        /// 金額
        /// </summary>
        [JsonField]
        public long money { get; private set; }

        /// <summary>
        /// カード所持可能数
        /// </summary>
        [JsonField]
        public long cardNum { get; private set; }

        /// <summary>
        /// 最大フレンド数
        /// </summary>
        [JsonField]
        public long maxFriendNum { get; private set; }
        
        /// <summary>
        /// 経験値
        /// </summary>
        [JsonField]
        public long exp { get; private set; }
        
        /// <summary>
        /// 次レベルに必要な経験値
        /// </summary>
        [JsonField]
        public long nextLvExp { get; private set; }
    }
}
