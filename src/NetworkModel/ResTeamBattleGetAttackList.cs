/*
 * Response for the team battle attack list API, giving one TeamBattleAttackList entry per
 * participating user with that user's attack history.
 */
using Donuts.Datas;
using Donuts.Network;
using P31RestKit;

namespace NetworkModel
{
    public class ResTeamBattleGetAttackList : BaseResponse
    {
        /// <summary>
        /// APIパス
        /// </summary>
        public static string ApiName = "teambattle/attack/list";

        /// <summary>
        /// チームバトルに参加しているユーザーの攻撃履歴リスト 
        /// </summary>
        [JsonField]
        public TeamBattleAttackList[] teamBattleAttackList { get; private set; }
    }
}
