/*
 * Response for the sales result API path; beyond BaseResponse it adds only the user's money and
 * card capacity, through UserStatusForSellResult.
 */
using Donuts.Datas;
using Donuts.Network;
using P31RestKit;

namespace NetworkModel
{
    public class ResSellResult : BaseResponse
    {
        /// <summary>
        /// APIパス
        /// </summary>
        public static string ApiName = "produce/sales/result";

        /// <summary>
        /// ユーザーステータス
        /// </summary>
        [JsonField]
        public UserStatusForSellResult userStatus { get; private set; }
    }
}
