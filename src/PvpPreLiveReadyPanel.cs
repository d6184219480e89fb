/*
 * Ready button panel: PlayFade starts an endless loop that fades the background in and out over
 * one second. On each pass it swaps the tap prompt between words[0] and words[1] and fades it back
 * in.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PvpPreLiveReadyPanel : MonoBehaviour
{
	private const float FadeDuration = 0.5f;
	
	[SerializeField] private Image background;
	[SerializeField] private Image readyTapImg;
	[SerializeField] private Sprite[] words;
	
	[SerializeField] private Button button;
	
	private int cnt;
	
	public void Initialize(System.Action onClicked)
	{
		button.onClick.AddListener(() => onClicked());
	}

	public void PlayFade()
	{
		StartCoroutine(startBackgroundFade());
	}

	private IEnumerator startBackgroundFade()
	{
		// Runs until the coroutine is stopped, which happens when this object is deactivated.
		while (true)
		{
			background.CrossFadeAlpha(1, FadeDuration, false);
			yield return new WaitForSeconds(FadeDuration);
			
			background.CrossFadeAlpha(0, FadeDuration, false);
			yield return new WaitForSeconds(FadeDuration);

			StartCoroutine(changeWord());
		}
	}

	private IEnumerator changeWord()
	{
		// 一瞬全体の不透明度を下げる
		readyTapImg.CrossFadeAlpha(0, 0, false);
		
		// 画像を反転
		cnt = 1 - cnt;
		readyTapImg.sprite = words[cnt];
		readyTapImg.SetNativeSize();
		// 不透明度を元に戻す
		readyTapImg.CrossFadeAlpha(1, FadeDuration, false);
		yield return new WaitForSeconds(FadeDuration);
		
	}
}
