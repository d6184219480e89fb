using UnityEngine;
using UnityEngine.UI;
using Donuts.Network;
using System.Collections.Generic;
using System;
using Donuts;
using Donuts.Common;
using System.Linq;

/// <summary>
/// Runs the enemy select scene. It reuses the enemy list from the load parameter or requests one,
/// filtered by item id when that id is nonzero, then queues the unit panel, three buttons, the item
/// picture and the enemy list on initTask. A list pick or a unit-edit tap stores the item id, the
/// current list and the picked index as the back parameter. Coming back therefore restores the same
/// list and pick without a new request, while the search button requests again and reloads the list
/// in place.
/// </summary>
public class UserBattleEnemySelectManager : SubSceneBase
{
  #region SerializeFields

  [SerializeField]
  private CollectEnemyListManager collectEnemyListManager;
  [SerializeField]
  private ButtonGroupManager buttonGroupManager;
  [SerializeField]
  private StatusGauges statusGauges;
  [SerializeField]
  private MessageBar messageBar;
  [SerializeField]
  private UnitChangeFrame unitChangePanel;
  [SerializeField]
  private RawImage collectItemImage;
  [SerializeField]
  private Text itemName; //選択中のアイテム

  #endregion

  private List<NetworkModel.Enemy> enemyList = null;
  private UserBattleEnemySelectLoadParameter param;

  protected override Title title
  {
    get
    {
      return Title.UserBattleStage;
    }
  }

  protected override Title firstViewId
  {
    get
    {
      return Title.UserBattleStageSelectEnemy_NoFile;
    }
  }

  public CommandButton BattleButton
  {
    get;
    private set;
  }

  private void Start()
  {
    // The cast gives null for any other parameter type, and reading EnemyList then throws.
    param = SingletonMonoBehaviour<SceneManager>.Instance.LoadParameter as UserBattleEnemySelectLoadParameter;

    // 挑戦相手のユーザーが指定されていなければ通信で取得する
    if (param.EnemyList == null)
    {
      enemyListConnection(initialize);
    }
    else
    {
      enemyList = param.EnemyList;
      initialize();
    }
  }

  private void enemyListConnection(Action callback)
  {
    Request<NetworkModel.ResUserBattleSelectPlayer> connection;

    // Id 0 means no item was chosen, so the request is sent without collectionItemId.
    if (param.CollectItemId == 0)
    {
      connection = SingletonBase<ApiClient>.Instance.MakeRequest<NetworkModel.ResUserBattleSelectPlayer>();
    }
    else
    {
      connection = SingletonBase<ApiClient>.Instance.MakeRequest<NetworkModel.ResUserBattleSelectPlayer>(
       new StringParam<long>("collectionItemId", param.CollectItemId));
    }

    connection.OnSuccess += res =>
    {
      // Stores the server's item id in the session and syncs the player status before the list is
      // handed over.
      SingletonBase<Player>.Instance.SetSession(SessionKey.UserBattleCollectItemId, res.targetCollection.collectionItemId);
      Copier.CopyProperty(res.userStatus, SingletonBase<Player>.Instance.UserStatus);
      enemyList = res.enemyList.ToList();
      callback();
    };

    // Only a failure before any list has been received counts as a load error; a failed search
    // keeps the list already shown.
    connection.OnError += _ =>
    {

      // 通信が失敗したとき、一度も取得が成功していなければエラー扱いにする
      if(enemyList == null)
      {
        onLoadError();
      }
    };

    StartCoroutine(connection.Connect());
  }

  private void initialize()
  {
    // デフォルトのステータスを表示、UIを編成する
    messageBar.SetWidth();
    messageBar.UpdateText(MessageID.UserBattleSelectEnemy);
    unitChangePanel.Initialize(initTask);
    buttonGroupManager.AddButtonGroup(initTask,
      //0 ユニット編成
      button =>
      {
        button.AfterAnimation += () =>
        {
          var pickupedUserId = collectEnemyListManager.PickupedData.UserId;
          var enemyData = enemyList.FirstOrDefault(e => e.userId == pickupedUserId);
          var pickupId = enemyList.IndexOf(enemyData);
          // Saves the pick before the unit-edit transition, so returning reselects this enemy.
          saveState(pickupId);
        };
        button.SetUnitEdit();
      },
      //1 さがす
      button=>
      {
        button.ChangeType(Title.UserBattleStage, CommandButton.Type.Update);

        button.ButtonTapped += () =>
        {
          enemyListConnection(() =>
          {
            var EnemyDataList = enemyList.Select(e => new CollectEnemyListData(e, saveState)).ToList();
            // The battle button stays disabled when a search returns no enemies.
            BattleButton.IsEnabled = (EnemyDataList.Count != 0);
            collectEnemyListManager.Reload(EnemyDataList, null, true);
          });
        };
      }, 
      //2 このユーザへ挑む
      button =>
      {
        BattleButton = button;
        button.IsEnabled = enemyList.Count != 0;
        // The user id is read through the lambda at tap time, so it follows the current pick.
        button.SetUserBattle(() => collectEnemyListManager.PickupedData.UserId, param.CollectItemId);
      });

    // Id 0 shows the card face for file id 0 with the no-item message; any other id shows that
    // item's own picture and name.
    if (param.CollectItemId == 0)
    {
      initTask.EnqueueLoadTexture(CardMaster.GetCardFaceFileName(0), webTexture =>
      {
        collectItemImage.texture = webTexture;
        itemName.text = MessageManager.GetMessage(MessageID.UserBattleNoSelectCollectItem);
        itemName.alignment = TextAnchor.UpperCenter;
      });
    }
    else
    {
      var collectItemMaster = CollectionItemMaster.GetByPK(param.CollectItemId);
      initTask.EnqueueLoadTexture(collectItemMaster.GetItemFileName(), webTexture =>
      {
        collectItemImage.texture = webTexture;
        itemName.text = collectItemMaster.CollectionItemName;
      });
    }

    // 番人リストを作成する
    initTask.Enqueue(() =>
      {
        var EnemyDataList = enemyList.Select(e => new CollectEnemyListData(e, saveState)).ToList();
        // Passes initTask.Next as the completion callback and restores the saved pick index.
        collectEnemyListManager.MakeList(EnemyDataList, initTask.Next, pickupId: param.PickupId);
      });

    startTask();
  }

  private void saveState(int pickupId)
  {
    // Builds a fresh parameter from the current state so the back navigation reopens this scene as
    // it is now.
    var loadParameter = new UserBattleEnemySelectLoadParameter(param.CollectItemId, enemyList, pickupId);

    SingletonMonoBehaviour<SceneManager>.Instance.ChangeBackParameter(loadParameter);
  }
}
