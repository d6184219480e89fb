/*
 * Response for scenario/main, listing which memory scenarios are open. Scout scenarios come as a
 * flat ID array. Legend and character scenarios are grouped per legend ID or per character ID, and
 * each group carries two separate ID arrays.
 */
namespace NetworkModel {
  using Donuts.Datas;

  /// <summary>
  /// 思い出シナリオのレスポンス
  /// </summary>
  public class ResScenarioMemory : Donuts.Network.BaseResponse {
    public static string ApiName = "scenario/main";

    // スカウトのシナリオ配列
    [JsonField]
    public long[] scoutScenarioId { get; private set; }
    // 英傑のシナリオ配列
    [JsonField]
    public LegendScenario[] legendScenario { get; private set; }
    // キャラクターのシナリオ配列
    [JsonField]
    public CharacterScenario[] characterScenario { get; private set; }
  }

  /// <summary>
  /// 思い出シナリオのレスポンス内のキャラクターのシナリオ配列用クラス
  /// </summary>
  public class CharacterScenario {
    // キャラクターID
    [JsonField]
    public long characterId { get; private set; }
    // 開放されている親愛度シナリオID配列
    [JsonField]
    public long[] intimateEventId { get; private set; }
    // 開放されているアイドルメールシナリオID配列
    [JsonField]
    public long[] characterMailId { get; private set; }
  }

  /// <summary>
  /// 思い出シナリオのレスポンス内の英傑のシナリオ配列用クラス
  /// </summary>
  public class LegendScenario {
    // 英傑ID
    [JsonField]
    public long legendId { get; private set; }
    // 開放されている英傑シナリオID配列
    [JsonField]
    public long[] legendScenarioId { get; private set; }
    // 開放されているメモリーシナリオID配列
    [JsonField]
    public long[] memoryScenarioId { get; private set; }
  }
}
