/*
 * Shows a player's rating and its class icon, with ratingClass used directly as an index into
 * rankSprites. The button opens the detail card only for the player or a User rival; for other
 * rivals, the card and panel rank stay unset.
 */
using System;
using Donuts;
using NetworkModel;
using UnityEngine;
using UnityEngine.UI;

public class PvpVoltagePanel : MonoBehaviour
{
	[SerializeField] private Button button;
	[SerializeField] private ImageString voltage;
	[SerializeField] private Image rank;
	[SerializeField] private Image panelRank;
	
	[SerializeField] private Sprite[] rankSprites;

	[SerializeField] private PvpVoltageCard card;

	public void Initialize(ResPvpUserEventStatusBase status, bool isRival = false)
	{
		button.AddTapSE();
		voltage.Initialize(ImageString.Type.LiveStageScore30);
		voltage.SetText(status.rating);
		rank.sprite = rankSprites[status.ratingClass];
		
		// 自分か、ユーザーの対戦相手の場合のみカードを表示できるようにする
		if (!isRival || (status as RivalPvpEventStatus).rivalType == (long)RivalType.User)
		{
			button.onClick.AddListener(card.Show);
			panelRank.sprite = rankSprites[status.ratingClass];
			
			card.Initialize(status, isRival);
		}
	}
}
