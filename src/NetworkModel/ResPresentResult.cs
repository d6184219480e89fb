using Donuts.Datas;
using Donuts.Network;
namespace NetworkModel
{
    /// <summary>
    /// プレゼント受領完了
    /// </summary>
    public class ResPresentResult : BaseResponse
    {
        /// <summary> APIパス </summary>
        public static string ApiName = "present/result";

        /// <summary>
        /// 受け取り完了メッセージ
        /// </summary>
        [JsonField]
        public string resultMessage { get; private set; }
        /// <summary>
        /// ユーザステータス情報
        /// </summary>
        [JsonField]
        public UserStatusForPresentResult userStatus { get; private set; }
        /// <summary>
        /// カードリスト情報
        /// </summary>
        [JsonField]
        public UserCard[] userCardList { get; private set; }
        /// <summary>
        /// カードポテンシャル情報リスト
        /// </summary>
        [JsonField]
        public UserCardPotential[] userCardPotential { get; private set; }
        /// <summary>
        /// アイテム情報リスト
        /// </summary>
        [JsonField]
        public UserItem[] userItemList { get; private set; }
    }

    /// <summary>
    /// ユーザステータス情報
    /// </summary>
    public class UserStatusForPresentResult
    {
        /// <summary>
        /// 所持資金
        /// </summary>
        [JsonField]
        public long money { get; private set; }
        /// <summary>
        /// 所持コイン
        /// </summary>
        [JsonField]
        public long coin { get; private set; }
        /// <summary>
        /// 所持カード枚数
        /// </summary>
        [JsonField]
        public long cardNum { get; private set; }
    }
}
