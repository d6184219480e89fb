/*
 * Versus logo played after the live start succeeds: input is blocked and the tween runs. When the
 * tween has shown, the logo flashes three times and the leader card's live start voice plays; then
 * the panel hides, input is released and the callback runs. Initialize must run first to load the
 * card.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PvpPreLiveVsPanel : MonoBehaviour
{
	private const float WaitTime = 2;
	private const int MaxFlashCount = 3;
	private const float FlashSpeed = 0.05f;
	private const float FlashWait = 0.1f;
	
	[SerializeField] private Image vsLogo;
	[SerializeField] private FrameTween tween;
	
	private CardMaster master;

	public void Initialize(long cardId)
	{
		master = CardMaster.GetByPK(cardId);
	}

	public void Play(System.Action callback)
	{
		InputBlocker.Instance.Block();
		
		gameObject.SetActive(true);
		tween.OnShowFinish.AddListener(() => StartCoroutine(flash(callback)));
		
		tween.StartTween();
	}

	private IEnumerator flash(System.Action callback)
	{
		// Each flash is 0.05 s fading out plus 0.1 s back in, about 0.45 s for three.
		for (var cnt = 0; cnt < MaxFlashCount; cnt++)
		{
			vsLogo.CrossFadeAlpha(0.0f, FlashSpeed, false);
			yield return new WaitForSeconds(FlashSpeed);
			vsLogo.CrossFadeAlpha(1.0f, FlashSpeed, false);
			yield return new WaitForSeconds(FlashWait);
		}
		
		master.PlayVoice(CharacterVoiceType.LiveStageStart, () =>
		{
			gameObject.SetActive(false);
			InputBlocker.Instance.Release();
			callback();
		});
		
	}
}
