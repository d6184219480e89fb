/*
 * Response for friend/notice/refusal; adds no fields to the base response.
 */
namespace NetworkModel {
  /// <summary>
  /// 申請を拒否
  /// </summary>
  public class ResRequestRefusal : Donuts.Network.BaseResponse {
    public static string ApiName = "friend/notice/refusal";
  }
}
