/*
 * User status after a shop purchase: money, coins, card capacity and item capacity, all read-only
 * longs; ResShopResult carries it as userStatus.
 */
using Donuts.Datas;
using P31RestKit;

namespace NetworkModel
{
    public class UserStatusForShopResult
    {
        /// <summary>
        /// ユーザー所持金額 
        /// </summary>
        [JsonField]
        public long money { get; private set; }
        
        /// <summary>
        /// ユーザー所持コイン数
        /// </summary>
        [JsonField]
        public long coin { get; private set; }

        /// <summary>
        /// カード所持可能数 
        /// </summary>
        [JsonField]
        public long maxCardNum { get; private set; }

        /// <summary>
        /// アイテム所持制限数
        /// </summary>
        [JsonField]
        public long maxDormitoryNum { get; private set; }
    }
}
