/*
 * Response for the solo start API, carrying one UserItem alongside the BaseResponse data.
 */
using Donuts.Datas;
using Donuts.Network;
using P31RestKit;

namespace NetworkModel
{
    public class ResSoloStageStart : BaseResponse
    {
        /// <summary>
        /// APIパス
        /// </summary>
        public static string ApiName = "solo/start";
        
        /// <summary>
        /// ユーザーアイテム
        /// </summary>
        [JsonField]
        public UserItem userItem { get; private set; }
    }
}
