namespace NetworkModel {
  using Donuts.Datas;

  /// <summary>
  /// アイドルメールの情報
  /// </summary>
  public class IdolMail {
    // キャラクターID
    [JsonField]
    public long characterId { get; private set; }
    // アイドルメールID
    [JsonField]
    public long mailId { get; private set; }
    // 得た親愛度
    [JsonField]
    public long getIntimatePoint { get; private set; }
    // 発生した親愛度イベントのID
    [JsonField]
    public long intimateEventId { get; private set; }
  }
}
