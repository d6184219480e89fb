using Donuts.Datas;
using Donuts.Network;
using P31RestKit;

namespace NetworkModel
{
	/// <summary>
	/// Reply from scout/main. The IResScout members pass through to scout, so reading ScoutId,
	/// Progress or the GetItem flags throws when scout is missing. When nextFlg is true the client
	/// should call scout/next and then post the progress. It is false when the scout advances by
	/// only one step.
	/// </summary>
	public class ResScoutMain : BaseResponse, IResScout
	{
        /// <summary>
        /// APIパス
        /// </summary>
        public static string ApiName = "scout/main";

        /// <summary>
        /// 次のスカウトコール
        /// </summary>
        /// <remarks>
        /// コール後WebAPIに進捗を反映してください、1進捗しか進まないスカウトの場合、本フラグはfalseになります
        /// </remarks>
        [JsonField]
        public bool nextFlg { get; private set; }

        /// <summary>
        /// ユーザーステータス
        /// </summary>
        [JsonField]
        public UserStatusForPointChange userStatus { get; private set; }

        /// <summary>
        /// スカウトデータ
        /// </summary>
        [JsonField]
        public Scout scout { get; private set; }

        /// <summary>
        /// ユーザーアイコン
        /// </summary>
        [JsonField]
        public UserIcon userIcon { get; private set; }
        
        /// <summary>
        /// レイドバトル
        /// </summary>
        [JsonField]
        public RaidBattle raidBattle { get; private set; }
        
        #region IResScout実装
        /// <summary>
        /// スカウトID
        /// </summary>
        public long ScoutId { get { return scout.scoutId; } }

        /// <summary>
        /// 進行度
        /// </summary>
        public long Progress{ get { return scout.progress; } }

        /// <summary>
        /// アイテム1フラグ
        /// </summary>
        public bool GetItem1 { get { return scout.getItem1; } }
       
        /// <summary>
        /// アイテム2フラグ
        /// </summary>
        public bool GetItem2 { get { return scout.getItem2; } }

        /// <summary>
        /// アイテム3フラグ
        /// </summary>
        public bool GetItem3 { get { return scout.getItem3; } }

        /// <summary>
        /// 次のスカウトコールフラグ
        /// </summary>
        public bool NextFlg { get { return nextFlg; } }
        
        /// <summary>
        /// ユーザーアイコン
        /// </summary>
        public UserIcon UserIcon { get { return userIcon; } }
        #endregion
	}
}
