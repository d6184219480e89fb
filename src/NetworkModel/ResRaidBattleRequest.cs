/*
 * Response for raid/battle/request; adds no fields to the base response.
 */
namespace NetworkModel {
  /// <summary>
  /// 発見報告への救援要請
  /// </summary>
  public class ResRaidBattleRequest : Donuts.Network.BaseResponse {
    public static string ApiName = "raid/battle/request";
  }
}
