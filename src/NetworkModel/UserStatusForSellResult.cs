/*
 * The user's money and card capacity after a sale, returned in ResSellResult.
 */
using Donuts.Datas;
using P31RestKit;

namespace NetworkModel
{
    public class UserStatusForSellResult
    {
        /// <summary>
        /// ユーザー所持金額 
        /// </summary>
        [JsonField]
        public long money { get; private set; }
    
        /// <summary>
        /// カード所持可能数 
        /// </summary>
        [JsonField]
        public long cardNum { get; private set; }
    }
}
