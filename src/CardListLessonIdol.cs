/*
 * Builds a lesson selection panel through a TaskQueue. One queued step instantiates the prefab.
 * For a non-null card, two more steps load the card image and fill the gauge and stat texts. The
 * later steps reach the panel through a captured variable that the first step sets, so they depend
 * on the queue running steps in the order they were added.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

using NetworkModel;
using Donuts.Common;

/// <summary>
/// レッスン選抜アイドルリスト.
/// </summary>
public class CardListLessonIdol : MonoBehaviour
{
	// ----------------------
	// Fields
	// ----------------------

	/// <summary>
	/// アイドルカード.
	/// </summary>
	[SerializeField]
	RawImage idolCard;

	/// <summary>
	/// 経験値ゲージ.
	/// </summary>
	[SerializeField]
	Image expGauge;

	/// <summary>
	/// アイドルタイプ.
	/// </summary>
	[SerializeField]
	Text idolType;

	/// <summary>
	/// レベル.
	/// </summary>
	[SerializeField]
	Text idolLevel;

	/// <summary>
	/// HP.
	/// </summary>
	[SerializeField]
	Text idolHp;

	/// <summary>
	/// 攻撃力.
	/// </summary>
	[SerializeField]
	Text idolAttack;

	// ----------------------
	// Public Method
	// ----------------------

	/// <summary>
	/// レッスン選抜アイドルリストを生成する.
	/// </summary>
	public static void CreateInstance(TaskQueue queue, UserCard card, Action<CardListLessonIdol> callback)
	{
		CardListLessonIdol panel = null;
		queue.EnqueueInstantiatePrefab<CardListLessonIdol>("CardListLessonIdol", (obj) =>
		{
			panel = obj;
			callback(obj);
		});

		// With no card, only the prefab step is queued, so the panel stays blank; the callback
		// still receives it when that step runs.
		if(card == null)
		{
			return;
		}

		queue.EnqueueLoadTexture(card.Master.GetCardFileName(), (t) =>
		{
			panel.idolCard.gameObject.SetActive(true);
			panel.idolCard.texture = t;
		});

		queue.Enqueue(() =>
		{
			panel.expGauge.transform.SetLocalScaleX(card.GetExpProgress());
			panel.idolType.text		= card.Master.CardTypeMaster.TypeName;
			panel.idolLevel.text	= card.level + "/" + card.Master.MaxLevel;
			panel.idolHp.text		= card.hp.ToString();
			panel.idolAttack.text	= card.atk.ToString();

			queue.Next();
		});
	}
}
