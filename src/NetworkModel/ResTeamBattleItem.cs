/*
 * Response for the team battle item API: the event CP, the item status with score-up and
 * hacking-scope state and rival unit order, and the user's items. userItemList is typed as a
 * single UserItem, not an array.
 */
using Donuts.Datas;
using Donuts.Network;
using P31RestKit;

namespace NetworkModel
{
    public class ResTeamBattleItem : BaseResponse
    {
        /// <summary>
        /// APIパス
        /// </summary>
        public static string ApiName = "teambattle/item";

        /// <summary>
        /// イベントCP
        /// </summary>
        [JsonField]
        public EventCp eventCp { get; private set; }

        /// <summary>
        /// チームバトル アイテムステータス
        /// </summary>
        [JsonField]
        public TeamBattleItemStatus teamBattleItemStatus { get; private set; }

        /// <summary>
        /// ユーザーアイテムリスト 
        /// </summary>
        [JsonField]
        public UserItem userItemList { get; private set; }
    }
}
