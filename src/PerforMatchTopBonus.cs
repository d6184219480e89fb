/*
 * Shows three timed bonuses on the top screen: the audience bonus (attack up), the point-up event
 * and the point-up item. Each one has a word image whose sprite index 0 means off and 1 means on,
 * plus a countdown timer whose finish callback turns the bonus off. Two flags record which
 * point-up effects are active, and updatePointUpRate chooses the rate sprite and the horizontal
 * button wave from them. The point-up button forwards taps to PointUpAction only when a handler is
 * set.
 */
using System;
using NetworkModel;
using UnityEngine;
using UnityEngine.UI;
using Donuts.Common;


/// <summary>
/// パフォーマッチTopボーナスパネル
/// </summary>
public class PerforMatchTopBonus : MonoBehaviour
{
	private enum StatusIndex
	{
		Off,
		On
	}
	/// <summary>
	/// UpdateScoreTimer is public and takes this type, so other code can restart one bonus with a
	/// new remaining time.
	/// </summary>
	public enum TimerType
	{
		Audience,
		PointUp,
		Item
	}

	private const float AnimationTime = 0.5f;

	[SerializeField] private Image atkUpRate;
	[SerializeField] private Image pointUpRate;
	[SerializeField] private Image audienceWord;
	[SerializeField] private Image pointUpWord;
	[SerializeField] private Image item;
	[SerializeField] private Sprite[] audienceSprites;
	[SerializeField] private Sprite[] pointUpSprites;
	[SerializeField] private Sprite[] itemSprites;
	[SerializeField] private PerforMatchTopBonusTimer audienceTimer;
	[SerializeField] private PerforMatchTopBonusTimer pointUpTimer;
	[SerializeField] private PerforMatchTopBonusTimer itemTimer;
	[SerializeField] private Button pointUpButton;
	public Action PointUpAction;

	[SerializeField] private Sprite[] pointUpRateSprites;
	[SerializeField] private PerforMatchButtonAnimationManager buttonAnimation;
	public PerforMatchButtonAnimationManager ButtonAnimation { get { return buttonAnimation; } }

	/// <summary>
	/// Set in Initialize and read by the Audience case of UpdateScoreTimer, so Initialize must run
	/// before that case.
	/// </summary>
	private TeamBattleTeamStatus teamStatus;

	private Vector3 atkAnimInitScale;
	private Vector3 pointAnimInitScale;

	/// <summary>
	/// The event flag comes from the server and is cleared only when the point-up timer ends. The
	/// item flag is recomputed from the remaining time in the Item case and also cleared when its
	/// timer ends.
	/// </summary>
	private bool pointUpEventFlg;
	private bool pointUpItemFlg;

	public void Initialize(TaskQueue task, ResTeamBattleMain res)
	{
		teamStatus = res.teamBattleTop.teamBattleTeamStatus;
		var userData = res.teamBattleUserStatus;

		// Remaining seconds are end time minus the current unix time. An end time already in the
		// past gives a negative value, which setImage shows as the off sprite.
		var audienceTime = teamStatus.teamStatusEndTime - Utility.GetUnixTime();
		var eventTime =  userData.eventStatusEndTime - Utility.GetUnixTime();
		var itemTime =  userData.itemStatusEndTime - Utility.GetUnixTime();
        pointUpEventFlg = res.teamBattleUserStatus.isPointUpTimeEvent != 0 ? true : false;
        pointUpItemFlg = res.teamBattleUserStatus.isPointUpTimeItem != 0 ? true : false;

		// The animation manager is initialised before the three calls below, because those calls
		// play and hide its waves.
		buttonAnimation.Initialize();
		UpdateScoreTimer(TimerType.Audience, audienceTime);
		UpdateScoreTimer(TimerType.PointUp, eventTime);
		UpdateScoreTimer(TimerType.Item, itemTime);

		pointUpButton.onClick.AddListener(() =>
		{
			if (PointUpAction != null)
			{
				PointUpAction();
			}
		});

		pointUpButton.AddTapSE();
	}

	public void UpdateScoreTimer(TimerType type, long leftTime)
	{
		switch (type)
		{
			case TimerType.Audience:
				setImage(audienceWord, leftTime, audienceSprites);

				// A nonzero team status plays the vertical wave and shows the attack rate whatever
				// the remaining time is.
				if (teamStatus.teamStatus != 0L)
				{
					buttonAnimation.PlayAnimation(PerforMatchButtonAnimationManager.WaveType.Vertical);
                    atkUpRate.gameObject.SetActive(true);
				}
				      
				audienceTimer.StartTimer(leftTime, () =>
				{
					audienceWord.sprite = audienceSprites[0];
					buttonAnimation.HideAnimation(PerforMatchButtonAnimationManager.WaveType.Vertical);
                    atkUpRate.gameObject.SetActive(false);
                });

				break;
			case TimerType.PointUp:

				// Unlike the Item case, this case does not set pointUpEventFlg from leftTime; the
				// flag keeps its server value until the timer ends.
				setImage(pointUpWord, leftTime, pointUpSprites);
				updatePointUpRate();

				pointUpTimer.StartTimer(leftTime, () =>
				{
					pointUpEventFlg = false;
					pointUpWord.sprite = pointUpSprites[0];
                    // The rate is hidden first, then updatePointUpRate shows it again if the item
                    // bonus is still active.
                    pointUpRate.gameObject.SetActive(false);
					updatePointUpRate();
				});
				break;
			case TimerType.Item:
				// For example, leftTime 0 clears the item flag at once, so the rate sprite updates
				// without waiting for the timer.
				pointUpItemFlg = leftTime > 0;

				setImage(item, leftTime, itemSprites);
				updatePointUpRate();

				itemTimer.StartTimer(leftTime, () =>
				{
					pointUpItemFlg = false;
					item.sprite = itemSprites[0];
					updatePointUpRate();
				});
				break;
		}
	}

	/// <summary>
	/// Sprite index 0 is used for zero or less and 1 otherwise, so every sprite array passed in
	/// needs at least two entries.
	/// </summary>
	private void setImage(Image target, long value, Sprite[] statusSprite)
	{
        target.sprite = value <= 0 ? statusSprite[0] : statusSprite[1];
	}

	/// <summary>
	/// Picks the rate sprite by PointUpRateType: event only, item only, or both. When neither
	/// effect is active, the rate and the horizontal wave are hidden.
	/// </summary>
	private void updatePointUpRate()
	{
		if (!pointUpEventFlg && !pointUpItemFlg)//ポイントアップの効果がない時
		{
			pointUpRate.gameObject.SetActive(false);
			buttonAnimation.HideAnimation(PerforMatchButtonAnimationManager.WaveType.Horizontal);
			return;
		}

		buttonAnimation.PlayAnimation(PerforMatchButtonAnimationManager.WaveType.Horizontal);
	    pointUpRate.gameObject.SetActive(true);

		if (pointUpEventFlg && !pointUpItemFlg)
		{
			pointUpRate.sprite = pointUpRateSprites[(int)PointUpRateType.Event];
			return;
		}
		else if (!pointUpEventFlg && pointUpItemFlg)
		{
			pointUpRate.sprite = pointUpRateSprites[(int)PointUpRateType.Item];
			return;
		}
		else if (pointUpEventFlg && pointUpItemFlg)
		{
			pointUpRate.sprite = pointUpRateSprites[(int)PointUpRateType.Item_Event];
			return;
		}
	}
}
