namespace NetworkModel {
  using Donuts.Datas;

  /// <summary>
  /// 伝言メッセージの情報
  /// </summary>
  public class NicoMessage {
    // 伝言メッセージID
    [JsonField]
    public long messageId { get; private set; }
    // 得た経験値
    [JsonField]
    public long getExp { get; private set; }
    // レベルアップしたかどうか
    [JsonField]
    public bool levelUpFlg { get; private set; }
  }
}
