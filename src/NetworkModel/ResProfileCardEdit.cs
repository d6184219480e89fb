using Donuts.Network;
using Donuts.Datas;
namespace NetworkModel
{
    /// <summary>
    /// プロフィールカード編集
    /// </summary>
    public class ResProfileCardEdit : BaseResponse
    {
        /// <summary> APIパス </summary>
        public static string ApiName = "player/card/result";

        // #---- プロフィールカード編集 ----#
        /// <summary>
        /// 新しいプロフィールカードID
        /// </summary>
        [JsonField]
        public long newProfileCardId
        {
            // A value of 0 can be passed to CardMaster.GetOrDefault, which maps it to the default
            // profile card.
            get; private set;
        }
    }
}
