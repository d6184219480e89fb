using Donuts.Network;
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Unity用のボタンを使い、ボタンにするすべてのオブジェクトに付けるクラス.
/// 設定さえすれば、どのボタン上でも、ボタンのアニメーションが付く.
/// </summary>
public abstract class UnitButton : MonoBehaviour
{
    // Refs.
	protected Button button;

	// タップしたときのSEを指定します（※通常は指定しなくてOK）.
	protected SE tapSe = SE.ButtonTap;

	// イベント.
	public event Action ButtonTapped;

	// 有効にできているか.
	public bool IsEnabled
	{
		get
		{
			return button.interactable;
		}

		set
		{
			button.interactable = value;
		}
	}

	// ----------------------
	// Unity Event
	// ----------------------

	protected virtual void Awake()
	{
		button = gameObject.GetComponent<Button>();
	}

	/// <summary>
	/// 表示.
	/// </summary>
	public void Show()
	{
		this.gameObject.SetActive(true);
	}

	/// <summary>
	/// 隠す.
	/// </summary>
	public void Hide()
	{
		this.gameObject.SetActive(false);
	}

	/// <summary>
	/// 有効.
	/// </summary>
	public void Enable()
	{
		button.interactable = true;
	}

	/// <summary>
	/// 無効.
	/// </summary>
	public void Disable()
	{
		button.interactable = false;
	}

	/// <summary>
	/// UIにバインドして使うのに必要なメソッド.
	/// </summary>
	public void OnClick()
	{
		// ボタンのSE.
		SoundManager.Instance.PlaySE(tapSe);
		// ボタンアクション.
		Invoke();
	}

	/// <summary>
	/// イベント(ユニットボタン押下時)を発行.
	/// </summary>
	public void Invoke()
	{
		// A null check is needed because invoking an event with no subscribers would throw.
		if (ButtonTapped != null)
		{
			ButtonTapped();
		}
	}

	/// <summary>
	/// イベントを全てクリアにする.
	/// </summary>
	public void ClearCallback()
	{
		// Removes every subscriber, including the ones added by CommandButton's Set methods.
		this.ButtonTapped = null;
	}
}
