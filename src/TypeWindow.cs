using UnityEngine;
using UnityEngine.UI;
using System;
using UniRx;

/// <summary>
/// Shows one type's main image with two buttons: look for another type, or decide on this one.
/// </summary>
public class TypeWindow : MonoBehaviour
{
	[SerializeField]
	private Image mainImage;
	[SerializeField]
	private Button findTypeButton;
	[SerializeField]
	private Button decideButton;

	public Action FindType;
	public Action Decide;

	private void Awake()
	{
		// The handlers are read at tap time, so they may be assigned after this.
		findTypeButton.OnClickAsObservable().Subscribe(_ => {
			if (FindType != null) {
				FindType();
			}
		}).AddTo(this);
		decideButton.OnClickAsObservable().Subscribe(_ => {
			if (Decide != null) {
				Decide();
			}
		}).AddTo(this);
	}

	public void SetMainSprite(Sprite sprite)
	{
		mainImage.sprite = sprite;
	}

	public void Show()
	{
		gameObject.SetActive(true);
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}
}
