/*
 * Response for raid/battle/preparation: the calling user's status and one boss battle entry. The
 * battle entry holds the report ID, the boss party details, the discoverer and start time, flags
 * about the caller, and combo and escape timers in seconds. The boss party has four member ID
 * slots, unlike the three in the detail response. It also carries the party's name, message,
 * level, HP and time limit, plus the background and BGM names for the battle scene.
 */
namespace NetworkModel {
  using Donuts.Datas;

  /// <summary>
  /// ドロップダウンリストから報告一覧を選択
  /// </summary>
  public class ResRaidBattlePreparation : Donuts.Network.BaseResponse {
    public static string ApiName = "raid/battle/preparation";

    // 掲示板発見ユーザ ステータス
    [JsonField]
    public UserStatusForPointChange userStatus { get; private set; }
    // ボスの情報
    [JsonField]
    public RaidBossBattleForRaidBattlePreparation raidBossBattle { get; private set; }
  }

  /// <summary>
  /// discovererFlg and requestFlg are judged relative to the user who called the API, so the same
  /// battle can return different flags for different callers.
  /// </summary>
  public class RaidBossBattleForRaidBattlePreparation {
    // 情報登録対象の発見報告ID
    [JsonField]
    public long raidBattleId { get; private set; }
    // にこっちボスリストObject
    [JsonField]
    public RaidBossForRaidBossBattle raidBoss { get; private set; }
    // 発見者ユーザ名
    [JsonField]
    public string userName { get; private set; }
    // 発見日時
    [JsonField]
    public string startDate { get; private set; }
    // 攻撃先市町村ID
    [JsonField]
    public long encountCityId { get; private set; }
    // 発見者がAPIを実行したユーザと同一かどうか
    [JsonField]
    public bool discovererFlg { get; private set; }
    // 申請中かどうか
    [JsonField]
    public bool requestFlg { get; private set; }
    // 討伐数
    [JsonField]
    public long winNum { get; private set; }
    // 討伐数(コンボ)
    [JsonField]
    public long chainNum { get; private set; }
    // コンボ数の効果
    [JsonField]
    public long chainEffect { get; private set; }
    // コンボの制限時間[s]
    [JsonField]
    public long chainLimitTime { get; private set; }
    // 逃げ出すまでの時間[s]
    [JsonField]
    public long escapeTime { get; private set; }
    // 1回目のバトル中 第三者が攻撃可能か
    [JsonField]
    public bool freeAttack { get; private set; }
  }

  /// <summary>
  /// limitTime is an HH:mm string here, while RaidBossForBattle in the top response uses mm:ss, so
  /// the two cannot be parsed the same way.
  /// </summary>
  public class RaidBossForRaidBossBattle {
    // にこっちボスメンバーID1
    [JsonField]
    public long bossMemberId1 { get; private set; }
    // にこっちボスメンバーID2
    [JsonField]
    public long bossMemberId2 { get; private set; }
    // にこっちボスメンバーID3
    [JsonField]
    public long bossMemberId3 { get; private set; }
    // にこっちボスメンバーID4
    [JsonField]
    public long bossMemberId4 { get; private set; }
    // にこっちボスメッセージ
    [JsonField]
    public string bossMessage { get; private set; }
    // にこっちボスパーティ名
    [JsonField]
    public string partyName { get; private set; }
    // にこっちボスレベル
    [JsonField]
    public long level { get; private set; }
    // にこっちボスの最大HP
    [JsonField]
    public long maxHp { get; private set; }
    // にこっちボスの残りHP
    [JsonField]
    public long hp { get; private set; }
    // 制限時間(HH:mm)
    [JsonField]
    public string limitTime { get; private set; }
    // 背景画像
    [JsonField]
    public string bgImageName { get; private set; }
    // BGM
    [JsonField]
    public string bgmSoundName { get; private set; }
  }
}
