/*
 * Builds the set selection scene. On start it requests the user's collection sets; on success it
 * sets the message bar and queues the button group and then the list build on initTask before
 * starting the queue.
 */
using UnityEngine;
using UnityEngine.UI;
using Donuts.Network;
using System.Collections.Generic;
using Donuts;
using Donuts.Common;

public class UserBattleCollectSetManager : SubSceneBase
{
  #region SerializeFields

  [SerializeField]
  private RawImage setCardImage; // 未使用
  [SerializeField]
  private CollectSetListManager collectSetlistManager;
  [SerializeField]
  private ButtonGroupManager buttonGroupManager;
  [SerializeField]
  private StatusGauges statusGauges;
  [SerializeField]
  private MessageBar messageBar;

  #endregion

  protected override Title title
  {
    get
    {
      return Title.UserBattleStage;
    }
  }

  private void Start()
  {
    // カードセットを再取得する
    var collectionSetConection = makeSceneRequest<NetworkModel.ResCollection>();

    collectionSetConection.OnSuccess += res =>
    {
      initialize(res);
    };

    StartCoroutine(collectionSetConection.Connect());
  }

  private void initialize(NetworkModel.ResCollection res)
  {
    //デフォルトの設定をする
    messageBar.SetWidth();
    messageBar.UpdateText(MessageID.UserBattleSelectSetOrCollectGuard);

    //ボタングループの初期化
    buttonGroupManager.AddButtonGroup(initTask,
      button => button.SetRanking());

    // カードセットのリストを作成する
    initTask.Enqueue(() =>
    {
      var userCollectionSetDataList = new List<CollectSetListData>();

      // アイテムを指定しない枠を加える
      var noCollectItemData = new CollectSetListData(null);
      // An entry with null data comes first as the choice of no item set, followed by the sets in
      // response order.
      userCollectionSetDataList.Add(noCollectItemData);

      foreach (var setData in res.userCollectionSetList)
      {
        userCollectionSetDataList.Add(new CollectSetListData(setData));
      }

      // initTask.Next is the list's completion callback, so the queue waits until the list is
      // built.
      collectSetlistManager.MakeList(userCollectionSetDataList, initTask.Next);
    });

    startTask();
  }
}
