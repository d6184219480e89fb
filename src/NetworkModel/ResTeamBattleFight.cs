/*
 * Response for one team battle fight call. Two flags tell whether the battle has ended and whether
 * it was won, and two counters give the current round and the rounds won. The user's unit cards
 * arrive as TeamBattleUnitCardBase entries, the rival's as TeamBattleRivalUnitCardList, which adds
 * an orderId. TeamBattleFightInfo then bundles both sides' attack and HP totals, the player combos
 * and the type effects.
 */
using Donuts.Datas;
using Donuts.Network;
using P31RestKit;

namespace NetworkModel
{
    public class ResTeamBattleFight : BaseResponse
    {
        /// <summary>
        /// APIパス
        /// </summary>
        public static string ApiName = "teambattle/fight";

        /// <summary>
        /// バトル終了したかのフラグ
        /// </summary>
        [JsonField]
        public bool isFinish { get; private set; }

        /// <summary>
        /// 勝利フラグ 
        /// </summary>
        [JsonField]
        public bool isVictory { get; private set; }
        
        /// <summary>
        /// ラウンド数 
        /// </summary>
        [JsonField]
        public long nowRound { get; private set; }

        /// <summary>
        /// 勝利したラウンド数 
        /// </summary>
        [JsonField]
        public long numWinRound { get; private set; }

        /// <summary>
        /// 自分のユニット編成 
        /// </summary>
        [JsonField]
        public TeamBattleUnitCardBase[] teamBattleUnitCardList { get; private set; }

        /// <summary>
        /// 敵ユニット 
        /// </summary>
        [JsonField]
        public TeamBattleRivalUnitCardList[] teamBattleRivalUnitCardList { get; private set; }

        /// <summary>
        /// バトル情報 
        /// </summary>
        [JsonField]
        public TeamBattleFightInfo teamBattleFightInfo { get; private set; }
    }
}
