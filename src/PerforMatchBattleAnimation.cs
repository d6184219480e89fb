/*
 * Plays the battle intro as a chain in which each tween's finish listener starts the next step
 * after a short wait. The order is VS line and stage frame, then the start button and relation,
 * then both unit panels with the spy tween. The player cards then fade in one by one and are
 * followed by the VS logo. When the logo tween ends, input is released, the logo flashes and the
 * callback given to Play runs. Initialize must run before Play, since it hides every part and
 * registers the listeners.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;

public class PerforMatchBattleAnimation : MonoBehaviour {
	[SerializeField] private Image vsLine;
	[SerializeField] private FrameTween vsLogo;
	[SerializeField] private FrameTween stageFrame;
	[SerializeField] private PerforMatchBattleUnitPanel playerPanel;
	[SerializeField] private FrameTween playerTween;
	[SerializeField] private PerforMatchBattleUnitPanel rivalPanel;
	[SerializeField] private FrameTween rivalTween;
	[SerializeField] private UIFader selectWarning;
	[SerializeField] private FrameTween spyConey;
	[SerializeField] private FrameTween startButton;
	[SerializeField] private FrameTween relation;
	[SerializeField] private AdditiveBlinkerBase vsLogoBlink;

    private Image playerPanelFrame;
    private Image rivalPanelFrame;
    private PerforMatchBattleCard[] playerCards;
    private PerforMatchBattleCard[] rivalCards;

    private Action onFinish;

    public void Initialize() {
		playerPanel.gameObject.SetActive(false);
		rivalPanel.gameObject.SetActive(false);
        stageFrame.gameObject.SetActive(false);
        startButton.gameObject.SetActive(false);
        spyConey.gameObject.SetActive(false);
        relation.gameObject.SetActive(false);
		vsLogo.gameObject.SetActive(false);

		// The VS line starts at zero Y scale so that Play can grow it to full height.
		vsLine.transform.SetLocalScaleY(0);
		playerCards = playerPanel.GetAllUnitCards();
        rivalCards = rivalPanel.GetAllUnitCards();
        playerCards.ForEach(c => c.gameObject.SetActive(false));
        rivalCards.ForEach(c => c.gameObject.SetActive(false));
		playerPanelFrame = playerPanel.GetComponent<Image>();
        rivalPanelFrame = rivalPanel.GetComponent<Image>();
		
        stageFrame.OnShowFinish.AddListener(() => {
            //StageRound終了
            showButton();
        });
        startButton.OnShowFinish.AddListener(() => {
            //StartLineの終了
            showUnitPanels();
        });
        playerTween.OnShowFinish.AddListener(() => {
            //player背景終了
            showUnitCards(playerCards);
            playerCards.ForEach(c => c.gameObject.SetActive(true));
            // Only the player side triggers the VS logo, after one fade step per card: with 5
            // cards that is 0.75 s, when the last card has just finished fading, plus the 0.1 s
            // wait in showVsLogo.
            StartCoroutine(GameUtility.WaitSeconds(showVsLogo, cardFadeTime * playerCards.Length));
        });
        rivalTween.OnShowFinish.AddListener(() => {
            //rival背景終了
            rivalCards.ForEach(c => c.gameObject.SetActive(true));
            showUnitCards(rivalCards);
        });
        vsLogo.OnShowFinish.AddListener(() => {
            vsLogoBlink.SetBlink(0.5f, 1f);
            // Ends the input block that began in Play.
            InputBlocker.Instance.Release();
			StartCoroutine(flash());
        });
	}

    const float cardFadeTime = 0.15f;

    public void Play(Action callback = null) {
		InputBlocker.Instance.Block();
        onFinish = callback;
        
        // The VS line scales to full height over 0.25 s, while the stage frame appears after its
        // own 0.1 s wait.
        iTween.ScaleTo(vsLine.gameObject, iTween.Hash("y", 1, "time", vsFrameDuration, "easetype", iTween.EaseType.linear));
		showStageRound();
	}

	const float waitTime = 0.1f;
    const float vsFrameDuration = 0.25f;

	private void showStageRound() {
        StartCoroutine(GameUtility.WaitSeconds(() => {
            stageFrame.gameObject.SetActive(true);
            stageFrame.StartTween();
        }, waitTime));
	}
	private void showUnitPanels() {
		StartCoroutine(GameUtility.WaitSeconds(() => {
            //背景
            playerPanel.gameObject.SetActive(true);
            rivalPanel.gameObject.SetActive(true);
			//スパイコニー
			spyConey.gameObject.SetActive(true);
			//バトルのスタート
			playerTween.StartTween();
			rivalTween.StartTween();
            spyConey.StartTween();

		}, waitTime));
	}
	private void showButton() {
		StartCoroutine(GameUtility.WaitSeconds(() => {
            //startButtonとrelation
            startButton.gameObject.SetActive(true);
            relation.gameObject.SetActive(true);
			//ボタンの起動
			startButton.StartTween();
            relation.StartTween();
		}, waitTime));
	}
	private void showVsLogo() {
		StartCoroutine(GameUtility.WaitSeconds(() => {
            //パフォーマンスマッチラウンドロゴ
            vsLogo.gameObject.SetActive(true);
            vsLogo.StartTween();
		}, waitTime));
	}

	/// <summary>
	/// Staggers the cards: card n starts fading at n × 0.15 s (0, 0.15, 0.3 and so on), and each
	/// fade runs from alpha 0 to 1 over 0.15 s.
	/// </summary>
	private void showUnitCards(PerforMatchBattleCard[] targetUnitCards) {
		var CardFadeConfig = new CanvasRendererFadeConfig(0, 1, cardFadeTime, this);

		float t = 0;
		foreach (var c in targetUnitCards) {
			float tt = t;
			// true includes inactive children; the player's cards are still inactive when this
			// runs.
			var renderes = c.GetComponentsInChildren<CanvasRenderer>(true);
			renderes.ForEach(r => r.SetAlpha(0));
			StartCoroutine(GameUtility.WaitSeconds(() => {
				void fade(CanvasRenderer r) {
					r.FadeAlpha(CardFadeConfig);
				}
				renderes.ForEach(fade);
			}, tt));
			t = tt + cardFadeTime;
		}
	}

	const int maxFlashCount = 3;
	const float flashSpeed = 0.02f;
	const float flashWait = 0.08f;

	/// <summary>
	/// Each flash fades out over 0.02 s, fades back in and then waits 0.08 s, so the three flashes
	/// take about 0.3 s before the warning appears.
	/// </summary>
	private IEnumerator flash() {
		int cnt = 0;
		var img = vsLogo.GetComponent<Image>();
		while (cnt < maxFlashCount) {
			img.CrossFadeAlpha(0, flashSpeed, false);
			yield return new WaitForSeconds(flashSpeed);
			img.CrossFadeAlpha(1, flashSpeed, false);
			yield return new WaitForSeconds(flashWait);
			++cnt;
		}
		selectWarning.gameObject.SetActive(true);
		// onFinish is null when Play was called without a callback.
		if (onFinish != null) onFinish();
	}
}
