/*
 * Plays a timed intro sequence and then hands control back through a callback. Play hides the
 * title and description, pauses sound and scales the base frame open. iTween's completion message
 * then runs finishBaseScale, which shows the mark and starts a repeating sound effect. After a
 * wait it fades in the text, ends the sound loop and starts the background music.
 * afterShowDescription waits again and slides the frame left, and moveEnd finally invokes the
 * callback stored by Play.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// VONXの演出を再生するやつ
/// </summary>
public class PvpRareBossEffect : MonoBehaviour
{
	/// <summary>タイトル部分が表示されるまでの時間</summary>
	private const float AnimationSpeed = .1f;

	/// <summary>ＳＥの音が重なるのでウェイトタイム</summary>
	private const float SELoopTime = 1f;

	/// <summary>フレームを流す距離</summary>
	private const int MoveAmount = 568;

	/// <summary>フレームの時間</summary>
	private const int AnimationTime = 2;

	/// <summary>タイトルと説明部分をフェードインさせる時間</summary>
	private const float FadeDuration = .3f;

	[SerializeField]
	private GameObject baseFrame;

	/// <summary>VONXとかかれている部分</summary>
	[SerializeField]
	private Image title;

	/// <summary>素敵な戦士を探し出してくださいって書いてある部分</summary>
	[SerializeField]
	private Image description;

	/// <summary>バックグラウンドで読み込み中です。ってかかれてる部分</summary>
	[SerializeField]
	private Image pleaseWait;

	/// <summary>フレーム、左にいる謎キャラ、?が流れっているやつ </summary>
	[SerializeField]
	private Image mark;

	private Action onFinish;

	public void Play(Action callback)
	{
		// A zero-duration cross-fade sets alpha to 0 at once, so the fades in finishBaseScale
		// start from invisible.
		title.CrossFadeAlpha(0f, 0f, false);
		description.CrossFadeAlpha(0f, 0f, false);
		onFinish = callback;
		SoundManager.Instance.Pause();
		gameObject.SetActive(true);
		// Only the y scale is tweened, over 0.1 s. The oncomplete string must match the private
		// method finishBaseScale, which iTween calls by message on this GameObject.
		iTween.ScaleTo(baseFrame, iTween.Hash("y", 1, "time", AnimationSpeed,
				"easetype", iTween.EaseType.linear, "oncomplete", "finishBaseScale", "oncompletetarget", gameObject));
	}

	private void finishBaseScale()
	{
		mark.enabled = true;
		StartCoroutine(playSE());
		mark.GetComponent<UIFader>().StartFade();
		pleaseWait.GetComponent<UIFader>().StartFade();

		// Ｖｏｎｘのタイトルや、フレームが流れるアニメーションを同時に表示させるとリズムがもたつくので、
		// 差をつける部分
		StartCoroutine(GameUtility.WaitSeconds(() =>
		{
			title.gameObject.SetActive(true);
			description.gameObject.SetActive(true);
			pleaseWait.enabled = true;
			title.CrossFadeAlpha(1f, FadeDuration, false);
			description.CrossFadeAlpha(1f, FadeDuration, false);
			// Stopping every coroutine here ends the endless playSE loop. afterShowDescription
			// starts its own wait only after this call, so that wait is not stopped.
			StopAllCoroutines();
			SoundManager.Instance.PlayBGM(BgmID.PvPRareBoss);
			afterShowDescription();
		}, (int)WaitTime.MarkOnly));
	}

	/// <summary>
	/// タイトルや説明文が表示されてから一定時間後にフレームを動かすアニメーション。
	/// </summary>
	private void afterShowDescription()
	{
		StartCoroutine(GameUtility.WaitSeconds(() =>
		{
			iTween.MoveAdd(baseFrame, iTween.Hash(
					"x", -MoveAmount,
					"time", AnimationTime,
					"easetype", iTween.EaseType.linear,
					"oncomplete", "moveEnd",
					"oncompletetarget", gameObject
				));
		}, (int)WaitTime.FullAppear));
	}

	/// <summary>フレームが移動してコールバックさせる</summary>
	private void moveEnd()
	{
		onFinish();
	}

	/// <summary>がちゃがちゃというＳＥがなっている間なっている音</summary>
	/// <returns>ＳＥを繰り返し鳴らすコルーチン</returns>
	private IEnumerator playSE()
	{
		// Replays the sound every second with no exit condition; it ends only when
		// StopAllCoroutines runs in finishBaseScale or the object is deactivated.
		while (true)
		{
			SoundManager.Instance.PlaySE(SE.TitleBack, true);
			yield return new WaitForSeconds(SELoopTime);
		}
	}

	/// <summary>ローディング中のエフェクト表示の演出時間</summary>
	private enum WaitTime
	{
		/// <summary>マークだけ表示している時間</summary>
		MarkOnly = 2,

		/// <summary>フレームが移動する前</summary>
		FullAppear = 2,
	}
}
