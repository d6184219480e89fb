/*
 * Plays a flick sound when a drag ends, if the last drag event moved more than 5 units
 * horizontally.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// スクロールリスト
/// </summary>
public class CardListScrollRect : ListScrollRect
{
	private float diff; // 操作中の移動距離

	private const int FlickDetect = 5; // フリック判定の距離

	public override void OnDrag(PointerEventData eventData)
	{
		// This is overwritten on each event, so only the final drag step decides whether the drag
		// counts as a flick, not the total distance.
		diff = Mathf.Abs(eventData.delta.x);

		base.OnDrag(eventData);
	}

	public override void OnEndDrag(PointerEventData eventData)
	{
		base.OnEndDrag(eventData);

		// フリック時
		if (diff > FlickDetect)
		{
			SoundManager.Instance.PlaySE(SE.Flick);
		}
	}
}
