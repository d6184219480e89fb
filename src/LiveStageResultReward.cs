/*
 * Builds the reward panel of the live result. The experience, money and friend point counters
 * start at zero and count up once numberUpdateStartTween finishes showing. Earned card images
 * appear as their textures load, and an event panel appears when event point info exists. onFinish
 * hangs on whichever tween shows last.
 */
using System;
using UnityEngine.UI;
using UnityEngine;
using NetworkModel;

public class LiveStageResultReward : LiveStageResultPart
{

	[SerializeField] ImageString exp;
	[SerializeField] ImageString gold;
	[SerializeField] ImageString fp;
	[SerializeField] RawImage[] cards;
	[SerializeField] FrameTween eventPanel;
	[SerializeField] ImageString eventRank;
	[SerializeField] ImageString eventPoint;
	[SerializeField] FrameTween numberUpdateStartTween;
	[SerializeField] FrameTween lastTween;
	[SerializeField] LevelUpAnimationManager levelUpAnim;

	public void Initialize(LiveStageResultManager.Data data, Action onFinish)
	{
		exp.Initialize(ImageString.Type.LiveStageScoreBlue);
		exp.SetText(0);
		gold.Initialize(ImageString.Type.LiveStageScoreBlue);
		gold.SetText(0);
		fp.Initialize(ImageString.Type.LiveStageScoreBlue);
		fp.SetText(0);
		var GetCards = data.Result.getCardList;
		// cards needs at least as many slots as earned cards, and each image stays hidden until
		// its texture arrives.
		for (var i = 0; i < GetCards.Length; ++i)
		{
			var img = cards[i];
			data.Task.EnqueueLoadTexture(CardMaster.GetCardFileName(GetCards[i].cardId), tex =>
			{
				img.gameObject.SetActive(true);
				img.texture = tex;
			});
		}

		numberUpdateStartTween.OnShowFinish.AddListener(() =>
		{
			exp.StartNumberAnimation(AnimeStep, 0, (int)data.Result.getExp);
			gold.StartNumberAnimation(AnimeStep, 0, (int)data.Result.getMoney);
			fp.StartNumberAnimation(AnimeStep, 0, (int)data.Result.getFriendPoint);
		});

		var info = data.Result.eventPointInfo;
		if (info != null)
		{
			eventPanel.gameObject.SetActive(true);
			lastTween = eventPanel;
			eventRank.Initialize(ImageString.Type.LiveStageScore36);
			eventRank.SetText(0);
			eventPoint.Initialize(ImageString.Type.LiveStageScore36);
			// The event point counter starts from the total before this play, e.g. 1500 total with
			// 300 earned starts at 1200 and counts up to 1500.
			var pointFrom = info.userEventPoint - info.getUserEventPoint;
			eventPoint.SetText( pointFrom );

			eventPanel.OnShowFinish.AddListener(() =>
			{
				eventRank.StartNumberAnimation(AnimeStep, 0, (int)info.userEventRanking);
				eventPoint.StartNumberAnimation(AnimeStep, (int)pointFrom, (int)info.userEventPoint);
			});
		}

		// When any card was earned, the last card's tween becomes the final tween instead of the
		// event panel or the serialized one.
		if (GetCards.Length > 0)
			lastTween = cards[GetCards.Length - 1].GetComponent<FrameTween>();
		lastTween.OnShowFinish.AddListener(() => 
		{
			if (data.Result.levelUpFlg)
				levelUpAnim.Play(false);
			onFinish();
		});
	}
}
