using Donuts.Datas;
using Donuts.Network;
using P31RestKit;

namespace NetworkModel
{
	/// <summary>
	/// スペシャルレッスン結果レスポンス
	/// </summary>
	public class ResSpecialLessonResult : BaseResponse
	{
        /// <summary>
        /// APIパス
        /// </summary>
        public static string ApiName = "produce/special/result";
        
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
        public UserStatusForSpecialLessonResult userStatus { get; private set; }
	}
}
