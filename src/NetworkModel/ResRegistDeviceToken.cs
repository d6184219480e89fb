namespace NetworkModel {
  /// <summary>
  /// デバイストークン登録 Response
  /// </summary>
  public class ResRegistDeviceToken : Donuts.Network.BaseResponse {
    /// <summary>
    /// Endpoint only; the response has no fields.
    /// </summary>
    public static string ApiName = "setup/device/token";
  }
}
