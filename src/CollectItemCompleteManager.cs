/*
 * Plays the set-completion effect for a collection item. PlayAnimation queues loads for every item
 * texture of the item's set, then for the reward image. When the reward image arrives, it replays
 * the card or item reward animation and calls setCollectItemCompBaseAnim. That method moves the
 * obtained item's texture to the end, replays the base animation and assigns textures to its parts
 * at start and again at frame 30. The callback runs when the base animation finishes, after all
 * three animations are hidden.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// コレクションアイテム全獲得演出管理
/// </summary>
public class CollectItemCompleteManager : MonoBehaviour
{
  /// <summary>
  /// カード獲得演出のインデックスオフセット
  /// </summary>
  private const int GetCompCardOffset = 1;

  /// <summary>
  /// アイテム獲得演出のインデックスオフセット
  /// </summary>
  private const int GetCompItemOffset = 1;

  /// <summary>
  /// ssaが扱うsprite部品の差分ID
  /// </summary>
  /// <remarks>arrange_file/playground/scene_event/ss_getsetcomp_base.ssa のやつ。</remarks>
  private enum SsSpriteIndex
  {
    /// <summary>
    /// Enum.GetValues returns these sorted by value, so collectCompAnimMaterial fills parts 3, 4,
    /// 5, 6, 7, 8 in that order, which puts the last texture on LatestGetItem.
    /// </summary>
    Item1 = 7,
    Item2 = 4,
    Item3 = 3,
    Item4 = 5,
    Item5 = 6,
    LatestGetItem = 8,
  }

  /// <summary>
  /// アイテムコンプリートアニメ（ベース）
  /// </summary>
  [Header("アイテムコンプリートアニメ（ベース）")]
  [SerializeField]
  private SsSprite collectCompBaseAnim;

  /// <summary>
  /// カードコンプリートアニメ
  /// </summary>
  [SerializeField]
  [Header("コンプカード獲得アニメ")]
  private SsSprite collectCompCardAnim;

  /// <summary>
  /// アイテムコンプリートアニメ
  /// </summary>
  [Header("コンプアイテム獲得アニメ")]
  [SerializeField]
  private SsSprite collectCompItemAnim;

  /// <summary>
  /// Set by PlayAnimation and read by setCollectItemCompBaseAnim to find which texture goes last.
  /// </summary>
  private long collectItemId;

  /// <summary>
  /// 演出を再生する
  /// </summary>
  /// <param name="collectItemId">コレクションアイテムId</param>
  /// <param name="collectCompCount">コレクションアイテムをコンプした回数</param>
  public void PlayAnimation(long collectItemId, long collectCompCount, Action callback = null)
  {
    var itemImageList = new List<Texture>();

    var task = new TaskQueue();

    this.collectItemId = collectItemId;

    var itemSetMasterList = CollectionItemMaster.GetByPK(new long[] { collectItemId }).CollectionItemMasterList;

    // The reward row is the one for this set whose CompleteCount equals the completion count, so a
    // second completion picks the CompleteCount 2 row.
    var rewardMaster = CollectionRewardMaster.Find(m =>
        m.CollectionSetId == itemSetMasterList[0].CollectionSetId &&
        m.CompleteCount == collectCompCount);

    //コレクションアイテムのテクスチャを先に読み込んでおく
    for (var i = 0; i < itemSetMasterList.Count; i++)
    {
      // Textures are appended as loads complete; index i is later read as the texture of set item
      // i.
      task.EnqueueLoadTexture(itemSetMasterList[i].GetItemFileName(),
                              t => itemImageList.Add(t));
    }

    var rewardType = (RewardType)rewardMaster.RewardType;

    if( rewardType == RewardType.Card )
    {
      // コンプ報酬アイテムのアイコン
      task.EnqueueLoadTexture(CardMaster.GetCardFileName(rewardMaster.RewardId),
                              t =>
                              {
                                GameUtility.Replay(this.collectCompCardAnim, null);
                                this.collectCompCardAnim.SetTextureAtIndex( GetCompCardOffset, t, true );

                                this.setCollectItemCompBaseAnim( itemSetMasterList, itemImageList, callback );
                              });
    }
    else
    {
      // Non-card rewards take their icon from GetIconAndName, and task.Next runs inside its
      // callback so the queue waits for that icon.
      task.Enqueue(() =>
      {
        rewardType.GetIconAndName( ( t ) =>
        {
          GameUtility.Replay(this.collectCompItemAnim, null);
          this.collectCompItemAnim.SetTextureAtIndex(GetCompItemOffset, t, true);

          this.setCollectItemCompBaseAnim( itemSetMasterList, itemImageList, callback );
          task.Next();
        }, rewardMaster.RewardId );
      } );
    }

    task.Start();
  }

  private void setCollectItemCompBaseAnim( List<CollectionItemMaster> itemSetMasterList, List<Texture> itemImageList, Action callback = null )
  {
    // 取得したアイテムを最後に持ってくる
    // （分かりやすい演出にするため）
    var temp = new List<Texture>();
    // If no set item matches collectItemId, idx stays 0 and the first texture appears both first
    // and last.
    var idx = 0;

    for (var i = 0; i < itemSetMasterList.Count; i++)
    {
      if( itemSetMasterList[i].CollectionItemId == this.collectItemId )
      {
        idx = i;
        continue;
      }

      temp.Add( itemImageList[i] );
    }

    // Example: six items with the obtained one at index 1 give temp in original order 0, 2, 3, 4,
    // 5, 1.
    temp.Add( itemImageList[idx] );

    GameUtility.Replay(this.collectCompBaseAnim, null);

    SoundManager.Instance.PlaySE(SE.CollectItemComplete, true); // ssa依存範囲を減らすためにここに移動

    this.collectCompAnimMaterial( temp, false );      // 一瞬透明になるからだめ
    this.collectCompBaseAnim.ClearFrameEvents();      // 再実行するので、前回実行時にフレームイベントを消す
    this.collectCompBaseAnim.AddFrameEvent( 30, () =>
    {
      this.collectCompAnimMaterial( temp, true );     // 一瞬透明になるからだめ
    } );

    // Assigned with = rather than +=, so a replay replaces the previous run's callback instead of
    // stacking it.
    this.collectCompBaseAnim.AnimationFinished = (_) =>
    {
      this.collectCompBaseAnim.gameObject.SetActive(false);
      this.collectCompItemAnim.gameObject.SetActive(false);
      this.collectCompCardAnim.gameObject.SetActive(false);

      if( callback != null )
      {
        callback();
      }
    };
  }

  /// <summary>
  /// Needs at least six textures, one per SsSpriteIndex value; entry idx goes to the idx-th value
  /// in ascending order.
  /// </summary>
  private void collectCompAnimMaterial( List<Texture> ImageList, bool allMaterials )
  {
    var idx = 0;

    // 持ってきたアイテムの更新
    foreach (var ssIndex in Enum.GetValues(typeof(SsSpriteIndex)))
    {
      this.collectCompBaseAnim.SetTextureAtIndex( (int)ssIndex, ImageList[idx], allMaterials);
      ++idx;
    }
  }
}
