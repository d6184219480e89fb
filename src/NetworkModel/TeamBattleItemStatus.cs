/*
 * Item effect state for a team battle: whether score-up is active and when it ends as a UNIX time,
 * whether hacking scope is active, and the order of the rival units. TeamBattleRivalUnitOrder,
 * also declared here, gives each order entry an order ID, a group and a placement position.
 */
using Donuts.Datas;
using P31RestKit;

namespace NetworkModel
{
    public class TeamBattleItemStatus 
    {
        /// <summary>
        /// スコアアップ状態かのフラグ 
        /// </summary>
        [JsonField]
        public bool isScoreUp { get; private set; }

        /// <summary>
        /// スコアアップ終了時間（UNIX）  
        /// </summary>
        [JsonField]
        public long scoreUpEndTime { get; private set; }

        /// <summary>
        /// 相手チーム侵入状態かのフラグ 
        /// </summary>
        [JsonField]
        public bool isHackingScope { get; private set; }
        
        /// <summary>
        /// 相手チーム順番リスト 
        /// </summary>
        [JsonField]
        public TeamBattleRivalUnitOrder[] teamBattleRivalUnitOrderList { get; private set; }
    }

    /// <summary>
    /// Element type of teamBattleRivalUnitOrderList above; it holds data only, with no logic.
    /// </summary>
    public class TeamBattleRivalUnitOrder
    {
        
        /// <summary>
        /// 順番ID
        /// </summary>
        [JsonField]
        public long orderId { get; private set; }

        /// <summary>
        /// グループ
        /// </summary>
        [JsonField]
        public long group { get; private set; }

        /// <summary>
        /// ユニットの配置順番 
        /// </summary>
        [JsonField]
        public long position { get; private set; }
    }
}
