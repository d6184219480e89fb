/*
 * Response for friend/notice/consent; adds no fields to the base response.
 */
namespace NetworkModel {
  /// <summary>
  /// 申請を承認
  /// </summary>
  public class ResRequestConsent : Donuts.Network.BaseResponse {
    public static string ApiName = "friend/notice/consent";
  }
}
