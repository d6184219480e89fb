using Donuts.Network;
namespace NetworkModel
{
    /// <summary>
    /// 結果
    /// </summary>
    public class ResMessageDelete : BaseResponse
    {
        /// <summary> APIパス </summary>
        public static string ApiName = "message/delete";
    }
}
