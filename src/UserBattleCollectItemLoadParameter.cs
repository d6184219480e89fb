/// <summary>
/// 使用アイテム選択画面に必要な情報を管理するクラス
/// </summary>
public class UserBattleCollectItemLoadParameter : ISceneLoadParameter
{
  /// <summary>
  /// 選択中のアイテム所属コレクションID
  /// </summary>
  public long CollectItemSetId
  {
    get;
    private set;
  }

  /// <summary>
  /// Carries the chosen collection set id into the item selection scene; the value cannot change
  /// after construction.
  /// </summary>
  public UserBattleCollectItemLoadParameter(long collectItemSetId)
  {
    CollectItemSetId = collectItemSetId;
  }
}
