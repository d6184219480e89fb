using Donuts.Network;
namespace NetworkModel
{
    /// <summary>
    /// メッセージ受領
    /// </summary>
    public class ResMessageResult : BaseResponse
    {
        /// <summary> APIパス </summary>
        public static string ApiName = "message/result";
    }
}
