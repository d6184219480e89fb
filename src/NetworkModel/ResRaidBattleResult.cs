/*
 * Response for raid/battle/result. It exposes the parsed battle through the BattleBase-typed
 * Battle property, and it reads the enemy name from the player's session rather than from the
 * response.
 */
namespace NetworkModel {
  using Donuts.Datas;

  /// <summary>
  /// バトル結果
  /// </summary>
  public class ResRaidBattleResult : Donuts.Network.BaseResponse, IResBattleResult {
    public static string ApiName = "raid/battle/result";

    // にこっちボスの状態
    [JsonField]
    public BossStatusForRaidBattleResult bossStatus { get; private set; }
    // 発見者がAPIを実行したユーザと同一かどうか
    [JsonField]
    public bool discovererFlg { get; private set; }
    // 申請中かどうか
    [JsonField]
    public bool requestFlg { get; private set; }
    // バトル情報
    [JsonField]
    public Battle battle { get; private set; }
    /// <summary>
    /// Returns the battle field typed as BattleBase, the same shape the scout boss result exposes.
    /// </summary>
    public BattleBase Battle {
      get { return battle; }
    }

    /// <summary>
    /// 敵の名前を取得する
    /// </summary>
    /// <returns></returns>
    public string EnemyName() {
      // Reads the boss party name from the session under SessionKey.RaidBossPartyName, with null
      // passed as the fallback.
      return Player.Instance.GetSession<string>(SessionKey.RaidBossPartyName, null, true);
    }
  }

  public class BossStatusForRaidBattleResult {
    // にこっちボスパーティID
    [JsonField]
    public long raidBossPartyId { get; private set; }
  }
}
