using Donuts.Datas;
using Donuts.Network;
using P31RestKit;

namespace NetworkModel
{
    /// <summary>
    /// Reply from scout/next. Like ResScoutMain, its IResScout members read through scout, which
    /// must be present. AreaId is found only here, because ScoutForScoutNext carries areaId and
    /// Scout does not. bossBattle and scenarioFlg tell the caller which screen comes next.
    /// </summary>
    public class ResScoutNext : BaseResponse,IResScout
    {
        /// <summary>
        /// APIパス
        /// </summary>
        public static string ApiName = "scout/next";

        /// <summary>
        /// ボスバトルフラグ 
        /// </summary>
        [JsonField]
        public bool bossBattle { get; private set; }

        /// <summary>
        /// シナリオフラグ 
        /// </summary>
        [JsonField]
        public bool scenarioFlg { get; private set; }

        /// <summary>
        /// 次のスカウトコールフラグ 
        /// </summary>
        [JsonField]
        public bool nextFlg { get; private set; }
        
        /// <summary>
        /// ユーザーステータス
        /// </summary>
        [JsonField]
        public UserStatusForPointChange userStatus { get; private set; }
        
        /// <summary>
        /// スカウト情報
        /// </summary>
        [JsonField]
        public ScoutForScoutNext scout { get; private set; }
       
        /// <summary>
        /// ユーザーアイコン
        /// </summary>
        [JsonField]
        public UserIcon userIcon { get; private set; }
        
        #region IResScout実装
        /// <summary>
        /// スカウトID
        /// </summary>
        public long ScoutId { get { return scout.scoutId; } }
        
        /// <summary>
        /// エリアID
        /// </summary>
        public long AreaId { get { return scout.areaId; } }
        
        /// <summary>
        /// 進行度 
        /// </summary>
        public long Progress { get { return scout.progress; } }

        /// <summary>
        /// アイテム１獲得（フレンド：初登場のアイドル）
        /// </summary>
        public bool GetItem1 { get { return scout.getItem1; } }
        
        /// <summary>
        /// アイテム２獲得（エナジードリンク）
        /// </summary>
        public bool GetItem2 { get { return scout.getItem2; } }
        
        /// <summary>
        /// アイテム３獲得（栄養ドリンク）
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
