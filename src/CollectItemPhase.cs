/*
 * Shows the collection item result after a won user battle. It reads the stored item id from the
 * session, then looks for a collection item among the reward items. A found item plays the get
 * animation, followed by the complete animation when the collection is complete. If there is no
 * item and the trap flag is set, the guard animation plays; otherwise, and for a loss or any other
 * battle type, the phase ends at once.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Donuts;
using Donuts.Common;

public class CollectItemPhase : BattlePhase
{
	enum SsSpriteIndex
	{
		collectItemGet = 13,
		collectItemGuard = 4
	}

	[SerializeField]
	private CollectItemCompleteManager completeManager = null;
	[SerializeField]
	private SsSprite ssCollectGet = null;
	[SerializeField]
	private SsSprite ssCollectGuard = null;

	private long itemId = 0;

	public override void Initialize(TaskQueue queue)
	{
	}

	public override void Play()
	{
		bool isUserBattle = manager.Param.type == BattleManager.Type.User;
		bool didWin = manager.Battle.Result.winOrLose == (int)BattleResultManager.WinOrLose.Win;

		// 常闘以外・敗北の場合はなにもしない
		if (!isUserBattle || !didWin)
		{
			onFinish();
			return;
		}
		// セッションに保持したコレクションアイテムを扱う
		itemId = SingletonBase<Player>.Instance.GetSession<long>(SessionKey.UserBattleCollectItemId, 0, true);
		// 常闘
		var battle = (manager.Param.response as NetworkModel.ResUserBattleResult).battle;
		var result = battle.result;
		var rewardItemList = result.rewardItemList;
		// A null reward list is treated like a list without a collection item.
		var item = rewardItemList != null ? rewardItemList.FirstOrDefault(r => r.rewardType == (long)RewardType.CollectItem) : null;
		if (item == null)
		{
			// トラップ判定
			if (result.trapFlg)
			{
				playCollectGuard();
			}
			else
			{
				onFinish();
			}
		}
		else
		{
			// コンプリート判定
			playCollectGet(result.collectionComp.collectionCompFlg, result.collectionComp.collectionCompCount);
		}
	}

	private void playCollectGuard()
	{
		// The icon for itemId is delivered through the callback and written into the guard
		// sprite's slot.
		RewardTypeExtension.GetIconAndName(RewardType.CollectItem, t => ssCollectGuard.SetTextureAtIndex((int)SsSpriteIndex.collectItemGuard, t, true), itemId);
		ssCollectGuard.AnimationFinished += (ss) => onFinish();
		ssCollectGuard.gameObject.SetActive(true);
        SoundManager.Instance.PlaySE(SE.CollectItemGuard);
	}

	private void playCollectGet(bool completeFlag, long completeCount)
	{
		RewardTypeExtension.GetIconAndName(RewardType.CollectItem, t => ssCollectGet.SetTextureAtIndex((int)SsSpriteIndex.collectItemGet, t, true), itemId);
		ssCollectGet.AnimationFinished += (ss) =>
		{
			// When the collection is complete, onFinish is handed to the complete animation
			// instead of being called here.
			if (completeFlag)
			{
				completeManager.PlayAnimation(itemId, completeCount, onFinish);
			}
			else
			{
				onFinish();
			}
		};
		ssCollectGet.gameObject.SetActive(true);
        SoundManager.Instance.PlaySE(SE.CollectItemGet);
	}

	protected override void onTouch()
	{
		onFinish();
	}

	/// <summary>
	/// Overridden to do nothing, so a skip request leaves this phase running until its animation
	/// ends or the user taps.
	/// </summary>
	public override void Skip()
	{
		// 何もしない
	}

	protected override void destroyAnimations()
	{
		Destroy(ssCollectGet.gameObject);
		Destroy(ssCollectGuard.gameObject);
		Destroy(gameObject);
	}
}
