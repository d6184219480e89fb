using Donuts.Datas;
using Donuts.Network;
using P31RestKit;

namespace NetworkModel
{
	/// <summary>
	/// スカウトチェックレスポンス
	/// </summary>
	public class ResScoutCheck : BaseResponse
	{
        /// <summary>
        /// APIパス
        /// </summary>
        public static string ApiName = "scout/check";
        
        /// <summary>
        /// スタミナ消費量
        /// </summary>
        [JsonField]
        public long useStamina { get; private set; }
        
        /// <summary>
        /// 進行度上昇
        /// </summary>
        [JsonField]
        public long addProgress { get; private set; }
        
        /// <summary>
        /// 取得経験値
        /// </summary>
        [JsonField]
        public long getExp { get; private set; }
        
        /// <summary>
        /// 取得金額
        /// </summary>
        [JsonField]
        public long getMoney { get; private set; }
        
        /// <summary>
        /// スカウトクリアフラグ
        /// </summary>
        [JsonField]
        public bool scoutClearFlg { get; private set; }
        
        /// <summary>
        /// レベルアップフラグ
        /// </summary>
        [JsonField]
        public bool levelUpFlg { get; private set; }
        
        /// <summary>
        /// ドロップ
        /// </summary>
        [JsonField]
        public Drop drop { get; private set; }
        
        /// <summary>
        /// アクションアイコン
        /// </summary>
        [JsonField]
        public ActionIcon actionIcon { get; private set; }
        
        /// <summary>
        /// ユーザー詳細
        /// </summary>
        [JsonField]
        public OtherUser otherUser{ get; private set; }
        
        /// <summary>
        /// レイドボスバトル
        /// </summary>
        [JsonField]
        public RaidBossBattle raidBossBattle{ get; private set; }
        
        /// <summary>
        /// レイドバトル
        /// </summary>
        [JsonField]
        public RaidBattle raidBattle{ get; private set; }
        
        /// <summary>
        /// ユーザーカード
        /// </summary>
        [JsonField]
        public UserCard userCard { get; private set; }

        /// <summary>
        /// ユーザーカードポテンシャル
        /// </summary>
        [JsonField]
        public UserCardPotential userCardPotential { get; private set; }
        
        /// <summary>
        /// ユーザーステータス
        /// </summary>
        [JsonField]
        public UserStatusForScoutCheck userStatus{ get; private set; }
	}
}
