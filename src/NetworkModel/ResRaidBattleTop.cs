/*
 * Response for raid/main, the board's top screen: event contents, the list of boss reports still
 * in progress, and the list of finished reports. Event contents nest the event name and dates, a
 * boss summary, the user's totals and a banner. In-progress and finished entries share report ID,
 * reporter name and start date, but their boss types differ. RaidBossForBattle adds a time limit,
 * while End carries a result status instead.
 */
namespace NetworkModel {
  using Donuts.Datas;

  /// <summary>
  /// 掲示板トップ情報
  /// </summary>
  public class ResRaidBattleTop : Donuts.Network.BaseResponse {
    public static string ApiName = "raid/main";

    // イベント情報
    [JsonField]
    public EventContents eventContents { get; private set; }
    // 周回報告中情報リスト
    [JsonField]
    public BattleForRaidBattleTop[] battleList { get; private set; }
    // 討伐報告リスト
    [JsonField]
    public End[] endList { get; private set; }
  }

  /// <summary>
  /// resultStatus here has only two codes, unlike the four-code field of ResRaidBattleDetail, so
  /// the two cannot share one mapping.
  /// </summary>
  public class End {
    // 情報登録対象の発見報告ID
    [JsonField]
    public long raidBattleId { get; private set; }
    // 戦績区分（0:逃げた　1:倒した）
    [JsonField]
    public long resultStatus { get; private set; }
    // 発見報告にいるにこにーボスリスト
    [JsonField]
    public RaidBossForEnd raidBoss { get; private set; }
    // 発見報告を行ったユーザーのユーザ名
    [JsonField]
    public string userName { get; private set; }
    // 掲示板の開始日時
    [JsonField]
    public string startDate { get; private set; }
  }

  /// <summary>
  /// Compact boss summary for a finished report. bossLeaderId identifies the boss by one ID instead
  /// of the member ID slots.
  /// </summary>
  public class RaidBossForEnd {
    // にこっちボス目印ID
    [JsonField]
    public long bossLeaderId { get; private set; }
    //にこっちボス名前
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
  }

  /// <summary>
  /// Entry for a report still in progress. It has the same base fields as End but no result status.
  /// </summary>
  public class BattleForRaidBattleTop {
    // 発見報告ID
    [JsonField]
    public long raidBattleId { get; private set; }
    // 発見報告にいるにこっちボスリスト
    [JsonField]
    public RaidBossForBattle raidBoss { get; private set; }
    // 発見報告を行ったユーザーのユーザ名
    [JsonField]
    public string userName { get; private set; }
    // 掲示板の開始日時
    [JsonField]
    public string startDate { get; private set; }
  }

  /// <summary>
  /// limitTime is an mm:ss string here, unlike the HH:mm format in the detail and preparation
  /// responses.
  /// </summary>
  public class RaidBossForBattle {
    // にこっちボス目印ID
    [JsonField]
    public long bossLeaderId { get; private set; }
    // にこっちボスパーティ名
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
    // 制限時間(mm:ss)
    [JsonField]
    public string limitTime { get; private set; }
  }

  /// <summary>
  /// The event dates are strings, so any comparison needs parsing rather than numeric ordering.
  /// </summary>
  public class EventContents {
    // イベント名
    [JsonField]
    public string eventName { get; private set; }
    // イベント開始日時
    [JsonField]
    public string eventStartDate { get; private set; }
    // イベント終了日時
    [JsonField]
    public string eventEndDate { get; private set; }
    // にこっちボスの情報
    [JsonField]
    public RaidBossForEventContents raidBoss { get; private set; }
    // ユーザーのイベントステータス
    [JsonField]
    public RaidUserStatus raidUserStatus { get; private set; }
    // バナー情報
    [JsonField]
    public BannerForEventContents banner { get; private set; }
  }

  public class BannerForEventContents {
    // 遷移先URL
    [JsonField]
    public string url { get; private set; }
    // バナー画像パス
    [JsonField]
    public string imgPath { get; private set; }
  }

  public class RaidUserStatus {
    // ユーザーに紐づくにこっちボスのスコアの合計
    [JsonField]
    public long totalPoint { get; private set; }
    // 倒したにこにーボスの数
    [JsonField]
    public long defeatCount { get; private set; }
  }

  /// <summary>
  /// Event-level boss summary: a name and three member ID slots, without level or HP.
  /// </summary>
  public class RaidBossForEventContents {
    // にこっちボス名
    [JsonField]
    public string bossName { get; private set; }
    // にこっちボスメンバーID1
    [JsonField]
    public long bossMemberId1 { get; private set; }
    // にこっちボスメンバーID2
    [JsonField]
    public long bossMemberId2 { get; private set; }
    // にこっちボスメンバーID3
    [JsonField]
    public long bossMemberId3 { get; private set; }
  }
}
