/*
 * Response for scout/boss/result. The parsed battle is exposed as BattleBase through Battle. The
 * boss party ID from bossStatus is used to look up the after-battle scenario file in ScoutMaster
 * and the enemy's character name through the party leader's card.
 */
namespace NetworkModel {
  using Donuts.Datas;

  /// <summary>
  /// スカウトボスバトル結果のレスポンス
  /// </summary>
  public class ResScoutBossBattleResult : Donuts.Network.BaseResponse, IResBattleResult {
    public static string ApiName = "scout/boss/result";

    // スカウトボスの状態
    [JsonField]
    public BossStatus bossStatus { get; private set; }
    // バトル情報
    [JsonField]
    public Battle battle { get; private set; }

    public BattleBase Battle {
      get { return battle; }
    }

    /// <summary>
    /// スカウトのシナリオファイル名を取得する
    /// </summary>
    /// <returns>シナリオファイル名</returns>
    public string GetScenarioFileName() {
      // Find returns the ScoutMaster whose boss party ID matches, and the next line assumes one
      // exists.
      ScoutMaster master =
        MasterBase<ScoutMaster>.Find(m => m.ScoutBossPartyId == bossStatus.scoutBossPartyId);
      return master.GetScenarioFileName(ScoutScenarioType.AfterBattle);
    }

    /// <summary>
    /// 敵のキャラクター名を取得する
    /// </summary>
    /// <returns>敵のキャラクター名</returns>
    public string EnemyName() {
      var leader = ScoutBossMaster.GetLeader(bossStatus.scoutBossPartyId);
      return leader.LeaderCardMaster.CharacterMaster.CharacterName;
    }
  }
}
