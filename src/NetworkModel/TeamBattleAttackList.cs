using Donuts.Datas;
using P31RestKit;

namespace NetworkModel
{
    /// <summary>
    /// One user's attack record: team, rank within the team, unit totals and match results.
    /// </summary>
    public class TeamBattleAttackList
    {
        /// <summary>
        /// ユーザID
        /// </summary>
        [JsonField]
        public long userId { get; private set; }

        /// <summary>
        /// ユーザー名 
        /// </summary>
        [JsonField]
        public string userName { get; private set; }

        /// <summary>
        /// ユーザーレベル 
        /// </summary>
        [JsonField]
        public long level { get; private set; }

        /// <summary>
        /// リーダー顔画像 
        /// </summary>
        [JsonField]
        public long leaderFaceId { get; private set; }

        /// <summary>
        /// 所属しているチーム 
        /// </summary>
        [JsonField]
        public long team { get; private set; }

        /// <summary>
        /// チーム内順位 
        /// </summary>
        [JsonField]
        public long teamRanking { get; private set; }

        /// <summary>
        /// ユニット編成における合計攻撃力 
        /// </summary>
        [JsonField]
        public long unitAtk { get; private set; }

        /// <summary>
        /// ユニット編成における合計体力 
        /// </summary>
        [JsonField]
        public long unitHp { get; private set; }

        /// <summary>
        /// マッチ結果情報 
        /// </summary>
        [JsonField]
        public MatchResultInfo[] matchResultInfo { get; private set; }
    }
}
