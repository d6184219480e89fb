/*
 * Response for raid/battle/detail: one boss's identity, level and HP, the battle state and time
 * limit, the reporting user and the list of challengers. discoverer and memberList share the
 * Member type, so the reporter and the challengers expose the same fields. resultStatus here uses
 * four codes, unlike the two-code field of End in the top response.
 */
namespace NetworkModel {
  using Donuts.Datas;

  /// <summary>
  /// 発見報告の詳細情報
  /// </summary>
  public class ResRaidBattleDetail : Donuts.Network.BaseResponse {
    public static string ApiName = "raid/battle/detail";

    // にこっちボスメンバーID1
    [JsonField]
    public long bossMemberId1 { get; private set; }
    // にこっちボスメンバーID2
    [JsonField]
    public long bossMemberId2 { get; private set; }
    // にこっちボスメンバーID3
    [JsonField]
    public long bossMemberId3 { get; private set; }
    // にこっちボス名
    [JsonField]
    public string bossName { get; private set; }
    // にこっちボスレベル
    [JsonField]
    public long level { get; private set; }
    // にこっちボスの最大HP
    [JsonField]
    public long maxHp { get; private set; }
    // にこっちボスの残りHP
    [JsonField]
    public long hp { get; private set; }
    // 結果ステータス(0:BATTLE_AFTER 1:CLEAR 2:FAIL 3:NO_JUDGEMENT)
    [JsonField]
    public long resultStatus { get; private set; }
    // 制限時間(HH:mm)
    [JsonField]
    public string limitTime { get; private set; }
    // 報告ユーザ
    [JsonField]
    public Member discoverer { get; private set; }
    // にこっち挑戦リスト
    [JsonField]
    public Member[] memberList { get; private set; }
  }

  /// <summary>
  /// Per-user entry mixing profile data with raid stats. The same shape serves both the reporter
  /// and each challenger.
  /// </summary>
  public class Member {
    // ユーザID
    [JsonField]
    public long userId { get; private set; }
    // ユーザ名
    [JsonField]
    public string userName { get; private set; }
    // 現在のレベル
    [JsonField]
    public long level { get; private set; }
    // 現在の友達数
    [JsonField]
    public long friendNum { get; private set; }
    // 上限友達数
    [JsonField]
    public long maxFriendNum { get; private set; }
    // 挑戦数
    [JsonField]
    public long attackNum { get; private set; }
    // にこにー与えたダメージ値
    [JsonField]
    public long allDamage { get; private set; }
    // プロフィール背景カードID
    [JsonField]
    public long profileCardId { get; private set; }
    // 申請中フラグ
    [JsonField]
    public bool friendFlg { get; private set; }
  }
}
