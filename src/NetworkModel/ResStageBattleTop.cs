/*
 * Response for the stage main API path: the user's status in UserStatusForPointChange form and the
 * stage list, where each Stage gives a type, banner path and description.
 */
using Donuts.Datas;
using Donuts.Network;
using P31RestKit;

namespace NetworkModel
{
    public class ResStageBattleTop : BaseResponse
    {
        /// <summary>
        /// APIパス
        /// </summary>
        public static string ApiName = "stage/main";

        /// <summary>
        /// ユーザーステータス
        /// </summary>
        [JsonField]
        public UserStatusForPointChange userStatus { get; private set; }

        /// <summary>
        /// ステージリスト
        /// </summary>
        [JsonField]
        public Stage[] stageList { get; private set; }
    }
}
