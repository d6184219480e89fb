/*
 * Shows the event-point achievement rewards. Initialize queues icon loads for up to five rewards,
 * shifts the row of icons and picks the tween whose show-finish triggers onFinish. Show and Hide
 * play all child tweens forward or in reverse.
 */
using UnityEngine.UI;
using Donuts;
using NetworkModel;
using System;
using UnityEngine;
using UnityEngine.Events;

public class PerforMatchBattleResultRewardEp : MonoBehaviour {

	FrameTween[] tweens;

	[SerializeField]
	private RawImage[] rewards;

	[SerializeField]
	private RawImage panelEventPoint;

	[SerializeField]
	private FrameTween lastTween;


	public void Initialize(TaskQueue task, ResTeamBattleResult res, Action onFinish)
	{

		if (res.rewardEventAchieveList != null)
		{
			var idx = 0;
			var cnt = 0;
			foreach (var item in res.rewardEventAchieveList)
			{
				var rewardType = (RewardType)item.rewardType;
				var textureName = rewardType != RewardType.Card ? rewardType.GetIconFileName(item.rewardId) : CardMaster.GetCardFileName(item.rewardId);
				// All callbacks share idx, so each loaded texture fills the next slot. Height
				// keeps the texture's aspect: slot width 100 with a 200x300 texture gives height
				// 150.
				task.EnqueueLoadTexture(textureName, tex =>
				{
					rewards[idx].gameObject.SetActive(true);
					rewards[idx].texture = tex;

					var sizeY = rewards[idx].rectTransform.sizeDelta.x * tex.height / tex.width;
					rewards[idx].rectTransform.SetSizeDeltaY(sizeY);

					idx++;
				});
				cnt++;
				if (cnt > 4)
				{
					break;
				}
			}

			// idxLast is the last filled slot. For example, 3 rewards give 2, which moves the row
			// 110 left and uses slot 2's tween; an empty list gives -1 and changes nothing.
			var idxLast = res.rewardEventAchieveList.Length > 5 ? 4 : (res.rewardEventAchieveList.Length - 1);
			Debug.Log("length:" + res.rewardEventAchieveList.Length);

			if (idxLast >= 0 && idxLast <= 4)
			{
				rewards[0].transform.parent.AddPositionX(-55 * idxLast);
				lastTween = rewards[idxLast].GetComponent<FrameTween>();
			}
		}

		lastTween.OnShowFinish.AddListener(() => { onFinish(); });

	}


	public void Show()
	{
		gameObject.SetActive(true);
		tweens = GetComponentsInChildren<FrameTween>();
		tweens.ForEach( t => { if( t != null) t.StartTween(); });
	}


	public void Hide()
	{
		// Reverses the tweens gathered by the most recent Show call.
		tweens.ForEach(t => { if (t != null) t.StartReverseTween(); });
	}

}
