using Donuts.Network;
namespace NetworkModel
{
    /// <summary>
    /// プレイヤーの方針編集
    /// </summary>
    public class ResPlayerCommentEdit : BaseResponse
    {
        /// <summary> APIパス </summary>
        public static string ApiName = "player/comment/result";
    }
}
