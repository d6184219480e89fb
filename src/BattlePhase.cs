/*
 * Base class for each battle phase. Initialize queues asset loads and Play starts the phase's
 * animation. When the animation is done, the phase calls onFinish, which tears it down through
 * destroyAnimations and then raises Finish. Skip tears down the same way but raises OnSkip
 * instead. Every left mouse press is passed to onTouch, and Awake wires the shared comment
 * character to show its text at one frame and clear it at a later one.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>バトルフェイズの基底。</summary>
public abstract class BattlePhase : MonoBehaviour
{
	private enum EventFrame
	{
		ShowConeyText = 10,
		HideConey = 37,
	}

	public System.Action Finish;
	/// <summary>スキップボタンが押された</summary>
	public System.Action OnSkip;

	#region Member Variables

	[SerializeField]
	protected BattleManager manager = null;

	[SerializeField]
	protected SsSprite ssConey = null;
	[SerializeField]
	protected Battler battlePlayer = null;
	[SerializeField]
	protected Battler battleEnemy = null;
	[SerializeField]
	protected Text coneyText = null;

	/// <summary>
	/// Set by the first onFinish call, so teardown and the Finish callback run at most once even if
	/// several animation events or taps call it.
	/// </summary>
	private bool didFinish;

	#endregion

	#region Unity Member Methods

	private void Update()
	{
		// スキップ処理
		if (Input.GetMouseButtonDown(0))
		{
			onTouch();
		}
	}

    protected virtual void Awake()
	{
		if (ssConey != null)
		{
			// Existing frame events are cleared first, so the sprite carries only these two
			// handlers.
			ssConey.ClearFrameEvents();
			ssConey.AddFrameEvent((int)EventFrame.ShowConeyText, () =>
			{
				coneyText.gameObject.SetActive(true);
				onTextAppear();
			});
			ssConey.AddFrameEvent((int)EventFrame.HideConey, () =>
			{
				coneyText.gameObject.SetActive(false);
				// Empties the text once the comment is hidden; showConey sets new text before the
				// next showing.
				updateConeyText();
			});
		}
	}

    #endregion

	#region Virtual Methods

    protected virtual void onTouch()
	{
	}

	#endregion

	#region Abstract Methods

	/// <summary>前処理。</summary>
	public abstract void Initialize(TaskQueue queue);

	/// <summary>再生。</summary>
	public abstract void Play();

	/// <summary>演出オブジェクトなどを破棄。</summary>
	protected abstract void destroyAnimations();

	#endregion

	#region Protected Member Methods

	protected void onFinish()
	{
		if (didFinish)
		{
			return;
		}
		didFinish = true;

		destroyAnimations();
		if (Finish != null)
		{
			Finish();
		}
	}
	/// <summary>フェーズをスキップする。</summary>
	public virtual void Skip()
	{
		destroyAnimations();
		OnSkip();
	}

    /// <summary>コメントが表示されたときに呼ばれる。</summary>
    protected virtual void onTextAppear()
	{
	}

	/// <summary>コメントを表示する。</summary>
	protected void showConey(string text)
	{
		coneyText.text = text;
		ssConey.gameObject.SetActive(true);
		GameUtility.Replay(ssConey);
	}

	/// <summary>コメントを除去する。</summary>
	protected void hideConey()
	{
		// Moving to the HideConey frame leaves the comment animation in its hidden pose before the
		// object is deactivated.
		ssConey.AnimFrame = (int)EventFrame.HideConey;
		coneyText.gameObject.SetActive(false);
		ssConey.gameObject.SetActive(false);
	}

	/// <summary>コメントの文字列を更新する。</summary>
	protected void updateConeyText(string text = "")
	{
		coneyText.text = text;
	}

	#endregion
}
