/*
 * Response for scout/boss/preparation: the user's status and the scout boss party's ID, name, and
 * scene background and BGM names. The user's status is of the same type the raid preparation
 * response uses.
 */
namespace NetworkModel {
  using Donuts.Datas;

  /// <summary>
  /// スカウトボス戦のレスポンス
  /// </summary>
  public class ResScoutBossBattlePreparation : Donuts.Network.BaseResponse {
    public static string ApiName = "scout/boss/preparation";

    // ユーザーのステータス
    [JsonField]
    public UserStatusForPointChange userStatus { get; private set; }
    // スカウトボスの情報
    [JsonField]
    public ScoutBoss scoutBoss { get; private set; }
  }

  /// <summary>
  /// スカウトボスの情報
  /// </summary>
  public class ScoutBoss {
    // スカウトボスのパーティID
    [JsonField]
    public long scoutBossPartyId { get; private set; }
    // スカウトボスのパーティ名
    [JsonField]
    public string partyName { get; private set; }
    // 背景画像
    [JsonField]
    public string bgImageName { get; private set; }
    // BGM
    [JsonField]
    public string bgmSoundName { get; private set; }
  }
}
