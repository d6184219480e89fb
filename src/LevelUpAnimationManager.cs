/*
 * Plays the level-up effect. It sends a tracking event named after the player's level, blocks
 * input, fades a filter in, and after FadeTime replays the animation with its sound. When the
 * animation ends it releases input, hides the animation, fades the filter out, raises OnFinished,
 * and loads the status allocation sub scene if asked.
 */
using UnityEngine;
using Donuts.Common;
using UnityEngine.UI;
using System;

public class LevelUpAnimationManager : MonoBehaviour
{
	public event Action OnFinished;

	private const float FadeTime = 0.3f;
	private const float FadeAlpha = 0.2f;

	[SerializeField]
	private SsSprite levelUpAnim = default(SsSprite);

	[SerializeField]
	private Image fadeFilter = default(Image);

	public void Play(bool goStatusAllocation = false)
	{
		SendLevelUpEvent();

		InputBlocker.Instance.Block();
		// Activates the filter at alpha 0 before fading it up to FadeAlpha over FadeTime.
		fadeIn(0f, 0f);
		fadeIn(FadeAlpha, FadeTime);

		StartCoroutine(GameUtility.WaitSeconds(() =>
		{
			GameUtility.Replay(levelUpAnim);

			//レベルアップ音
			SoundManager.Instance.PlaySE(SE.LevelUp);
				
			// The handler is assigned, not added, so it replaces any earlier handler on the
			// animation.
			levelUpAnim.AnimationFinished = _ =>
			{
				InputBlocker.Instance.Release();
				levelUpAnim.gameObject.SetActive(false);
				fadeOut(FadeTime);

				if (OnFinished != null)
				{
					OnFinished();
				}

				if (goStatusAllocation)
				{
					SceneManager.Instance.LoadSubScene(SubScene.StatusAllocation);
				}
			};
		}, FadeTime));
	}

	private void fadeIn(float alpha = FadeAlpha, float duration = FadeTime)
	{
		fadeFilter.gameObject.SetActive(true);

		fadeFilter.canvasRenderer.FadeAlpha(new CanvasRendererFadeConfig(0f, alpha, duration, this));
	}

	private void fadeOut(float duration = FadeTime)
	{
		// The fade always starts from FadeAlpha, the alpha that Play fades in to, and deactivates
		// the filter when done.
		fadeFilter.canvasRenderer.FadeAlpha(new CanvasRendererFadeConfig(FadeAlpha, 0f, duration, this, () => fadeFilter.gameObject.SetActive(false)));
	}

	private void SendLevelUpEvent()
	{
		// Level 12, for example, sends "UserLevel12".
		var eventName = string.Format("UserLevel{0}", Player.Instance.UserStatus.level);
		PartyTrackEventSender.SendEvent(eventName);
	}
}
