/*
 * Response for friend/request/cancel; adds no fields to the base response.
 */
namespace NetworkModel {
  /// <summary>
  /// 申請取り消し
  /// </summary>
  public class ResRequestCancel : Donuts.Network.BaseResponse {
    public static string ApiName = "friend/request/cancel";
  }
}
