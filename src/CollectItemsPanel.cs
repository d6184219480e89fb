/*
 * Fills a fixed list of item nodes from server collection data and slides them in from the right
 * one after another. Each node's setup is queued on the shared TaskQueue; when it finishes, it
 * parks the node one mask width to the right and adds a delayed iTween move to a multicast
 * delegate. A last queued task fires all the moves together, and their staggered delays produce
 * the cascade. Completion callbacks are counted until the last node's, which opens the first node,
 * turns off the mask and re-enables taps.
 */
using Donuts.Network;
using Donuts.Common;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// アイテム一覧を表示、操作するクラス
/// </summary>
public class CollectItemsPanel : MonoBehaviour
{
  [SerializeField]
  private Image maskImage;
  [SerializeField]
  private Mask mask;
  [SerializeField]
  private List<CollectItemInfo> itemInfoList;

  private const float AnimationDelay = 0.2f;
  private const float AnimationTime = 0.4f;

  private int collectSetId;
  private List<NetworkModel.UserCollectionItem> userCollectionItemList;
  private int nodeCounter;
  private System.Action animation;

  public void Initialize(TaskQueue task, List<NetworkModel.UserCollectionItem> dataList, int collectSetId)
  {
    this.userCollectionItemList = dataList;
    this.collectSetId = collectSetId;

    var maskSize = mask.GetComponent<RectTransform>().sizeDelta;

    // アニメーションを初期化する
    animation = null;

    // ボタンを無効化する
    // - 無効化しなければアニメーション時ボタンがずれて表示される場合がある
    foreach (var collectItemInfo in itemInfoList)
    {
      collectItemInfo.GetComponent<Image>().raycastTarget = false;
    }

    // 各ノードの初期化をタスクとして登録する
    for (int i = 0; i < itemInfoList.Count; i++)
    {
      // Copies the index so each lambda captures its own value; a for-loop variable is shared by
      // every closure made in the loop.
      int pos = i;
      itemInfoList[pos].Initialize(task, this, userCollectionItemList[pos], () =>
      {
        var rectTransform = itemInfoList[pos].GetComponent<RectTransform>();
        //ボタンの初期位置を設定 マスクのサイズと同じほどずらして見えないように
        rectTransform.anchoredPosition = new Vector2(maskSize.x, -rectTransform.sizeDelta.y * pos);
        // スライドインアニメーションをセットする
        slideIn(rectTransform.gameObject, pos, maskSize);
      });
    }

    //初期化が終わったらアニメーション
    task.Enqueue(() =>
    {
      //アニメーション開始
      animation += task.Next;
      // task.Next is added after every tween, so the queue moves on as soon as the tweens are
      // started, not when they finish.
      if (animation != null) animation();
    });
  }

  private void slideIn(GameObject targetObj, int count, Vector2 maskSize)
  {
    if (!targetObj.activeSelf) return;

    // For example, the third node (count 2) waits 0.4 s, so nodes start 0.2 s apart and each moves
    // for 0.4 s.
    float delay = count * AnimationDelay;
    animation += () =>
    {
      // The relative move of minus one mask width brings the node from x = maskSize.x back to x =
      // 0.
      iTween.MoveAdd(targetObj.gameObject, iTween.Hash("x", -maskSize.x, "delay", delay, "time", AnimationTime, "easeType", iTween.EaseType.easeOutQuad, "oncomplete", "onCompleteSlideIn", "oncompletetarget", gameObject));
    };
  }

  private void onCompleteSlideIn()
  {
    // 先頭を開く
    if (nodeCounter == itemInfoList.Count - 1)
    {
      itemInfoList[0].OnToggleChanged();

      // Maskを無効にする
      // - マスクを無効化してからでないとボタンが反応しない
      disableMask();

      // ボタンを有効化
      foreach (var itemInfo in itemInfoList)
      {
        itemInfo.InitializeAfterAnimation();
        itemInfo.GetComponent<Image>().raycastTarget = true;
      }
    }

    nodeCounter ++;
  }

  //マスクの無効化
  private void disableMask()
  {
    maskImage.enabled = false;
    mask.enabled = false;
  }

  public void UpdateTrapData()
  {
    var collectionSetConection = SingletonBase<ApiClient>.Instance.MakeRequest<NetworkModel.ResCollection>();

    collectionSetConection.OnSuccess += res =>
       {
         // First throws if the response has no set with the current id; items are matched to nodes
         // by index.
         var targetCollection = res.userCollectionSetList.First(c => c.collectionSetId == collectSetId);
         for (int i = 0; i < itemInfoList.Count; i++)
         {
           itemInfoList[i].UpdateData(targetCollection.userCollectionItemList[i]);
         }
       };

    StartCoroutine(collectionSetConection.Connect());
  }
}
