/*
 * Sets up the item selection scene from the collection set id passed on scene load. It requests
 * the user's collection sets, finds the chosen one, and queues the reward card image, the item
 * panel and the button group on initTask before starting the queue. Without that load parameter
 * nothing is set up.
 */
using UnityEngine;
using UnityEngine.UI;
using Donuts.Network;
using Donuts.Common;
using System.Linq;

public class UserBattleCollectItemManager: SubSceneBase
{
  #region SerializeFields

  [SerializeField]
  private RawImage setCardImage;
  [SerializeField]
  private CollectItemsPanel collectItemsPanel;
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

  protected override Title firstViewId
  {
    get { return Title.UserBattleStageSelectItem_NoFile; }
  }

  private void Start()
  {
    var loadParam = SingletonMonoBehaviour<SceneManager>.Instance.LoadParameter as UserBattleCollectItemLoadParameter;
    if(loadParam != null)
    {
      var collectionSetConnection = makeSceneRequest<NetworkModel.ResCollection>();

      collectionSetConnection.OnSuccess += delegate(NetworkModel.ResCollection res)
      {
        // First throws if the response has no set with the passed id.
        var selectedSet = res.userCollectionSetList.First(c => c.collectionSetId == loadParam.CollectItemSetId);
        // カードセットが完了済
        if(loadParam.CollectItemSetId != 0 && selectedSet.completeCount != 0)
        {
          // The reward card image is loaded only for a nonzero set id whose completeCount is
          // nonzero.
          var cardId = CollectionSetMaster.GetByPK(loadParam.CollectItemSetId).RewardCardId;
          var fileName = CardMaster.GetCardFileName(cardId);
          initTask.EnqueueLoadTexture(fileName, (t) =>
          {
            setCardImage.texture = t;
          });
        }
        messageBar.SetWidth();
        messageBar.UpdateText(MessageID.UserBattleSelectItemOrCollectGuard);

        // The panel adds its own node tasks to the same initTask; the long id is narrowed to int
        // to match the panel's set id field.
        collectItemsPanel.Initialize(initTask, selectedSet.userCollectionItemList.ToList(), (int)loadParam.CollectItemSetId);
        buttonGroupManager.AddButtonGroup(initTask,
          button => button.SetRanking());

        startTask();
      };

      StartCoroutine(collectionSetConnection.Connect());
    }
  }
}
