using Donuts.Datas;
using P31RestKit;

namespace NetworkModel
{
    /// <summary>
    /// Profile of another user met while scouting. relationType is a code sent by the server and is
    /// not decoded here.
    /// </summary>
    public class OtherUser
    {
        /// <summary>
        /// ユーザID
        /// </summary>
        [JsonField]
        public long userId { get; private set; }
        
        /// <summary>
        ///  ユーザ名
        /// </summary>
        [JsonField]
        public string userName { get; private set; }
        
        /// <summary>
        /// プロフィールカードID
        /// </summary>
        [JsonField]
        public long profileCardId { get; private set; }
        
        /// <summary>
        /// ひとこと
        /// </summary>
        [JsonField]
        public string comment { get; private set; }
        
        /// <summary>
        /// 関係性コード
        /// </summary>
        [JsonField]
        public long relationType { get; private set; }
    }
}
