/*
 * Holds the state handed to the enemy select scene: the item id, an optional enemy list that lets
 * the scene skip its request, and the index of the picked enemy to restore.
 */
using System.Collections.Generic;

/// <summary>
/// 番人選択画面に必要な情報を管理するクラス
/// </summary>
public class UserBattleEnemySelectLoadParameter : ISceneLoadParameter 
{
  /// <summary>
  /// 選択中のアイテム所属コレクションID
  /// </summary>
  public long CollectItemId
  {
    get;
    private set;
  }

  /// <summary>
  /// 挑戦対象の番人ユーザーIDリスト（指定されていなければnull）
  /// </summary>
  public List<NetworkModel.Enemy> EnemyList
  {
    get;
    private set;
  }

  public int PickupId
  {
    get;
    private set;
  }

  public UserBattleEnemySelectLoadParameter(long collectItemId, List<NetworkModel.Enemy> enemyList = null, int pickupId =0)
  {
    CollectItemId = collectItemId;
    EnemyList = enemyList;
    PickupId = pickupId;
  }
}
