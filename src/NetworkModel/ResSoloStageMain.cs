/*
 * Response for the solo main API: a description text, the user's characters with intimacy and fan
 * counts next to their maximums, and per-song solo records, each listing Difficulty entries with
 * high score and high rank.
 */
using Donuts.Datas;
using Donuts.Network;
using P31RestKit;

namespace NetworkModel
{
    public class ResSoloStageMain : BaseResponse
    {
        /// <summary>
        /// APIパス
        /// </summary>
        public static string ApiName = "solo/main";
        
        /// <summary>
        /// 説明文
        /// </summary>
        [JsonField]
        public string description { get; private set; }

        /// <summary>
        /// ユーザーキャラクターリスト
        /// </summary>
        [JsonField]
        public UserCharacter[] userCharacterList { get; private set; }

        /// <summary>
        /// ソロライブ獲得結果リスト
        /// </summary>
        [JsonField]
        public UserSoloRecord[] userSoloRecordList { get; private set; }
    }
}
