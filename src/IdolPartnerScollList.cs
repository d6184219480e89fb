/*
 * Scroll list for partner nodes. When a node is removed, it slides the active nodes that follow it
 * down by one slot, then snaps them back and runs the caller's callback, which rebuilds the data.
 * Whenever an animation finishes, it re-enables every child button, including inactive ones.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// アイドルパートナー選択スクロールリスト
/// </summary>
public class IdolPartnerScollList : ScrollListBase<IdolPartnerListData>
{
	#region constants

	private const float MoveTime = 0.2f;

	#endregion

	#region unity methods

	private void Awake()
	{
		this.OnAnimationFinished += () =>
		{
			var buttons = this.GetComponentsInChildren<Button>(true);

			buttons.ForEach(b => b.interactable = true);
		};
	}

	#endregion

	#region plublic methods

	public void NarrowNodes(IdolPartnerNode target, System.Action callback)
	{
		// Only active nodes with a greater DataId move; for example, removing DataId 2 moves nodes
		// 3, 4 and so on by NodeScale on y.
		this.nodeInstances.Where(n => n.DataId > target.DataId).Where(n => n.gameObject.activeSelf)
			.ForEach(n => iTween.MoveAdd(n.gameObject, iTween.Hash(
				"y", this.NodeScale,
				"time", MoveTime,
				"easeType", iTween.EaseType.easeOutQuad)));

		// The wait equals the tween time, so the offset is undone after the move and before the
		// callback lays out the new data in the original slots.
		this.StartCoroutine(GameUtility.WaitSeconds(
			() =>
			{
				// 位置をもとに戻す
				this.nodeInstances.Where(n => n.DataId > target.DataId).Where(n => n.gameObject.activeSelf)
					.ForEach(n => n.transform.AddLocalPositionY(-this.NodeScale));

				callback();
			},
			MoveTime));
	}

	#endregion
}
