/*
 * Base for prefab-built popups. CreateInstance blocks input, loads the shared Popup/Base canvas,
 * adds the concrete popup component T to it, then loads the popup's own prefab as main and calls
 * initialize and the caller's callback. Show slides main to the origin with a background fade and,
 * when the slide ends, raises OnShow, which by default releases the input block. Hide slides main
 * down and then calls HideImmediately, which raises OnClose and destroys the canvas unless
 * destroyOnHide is false. Helpers wire the common close, OK and back buttons by child name.
 */
using System;
using Donuts;
using Donuts.Common;
using System.Diagnostics.CodeAnalysis;
using Donuts.Model;
using UnityEngine.UI;
using UnityEngine;

[SuppressMessage("ReSharper", "InconsistentNaming")]
public abstract class BasePopUp<T> : MonoBehaviour where T : BasePopUp<T>
{
	private const float FadeTime = 0.3f;
	private const float FadeAlphaLight = 0.2f;
	private const float FadeAlphaDark = 0.5f;
	/// <summary>
	/// Y position that main slides to while hiding.
	/// </summary>
	private const float HideY = -640f;

	protected Image backgroundImage;
	protected Button backgroundButton;
	protected GameObject main;
	protected PopUpAlphaType alphaType;

	public event Action OnClose;
	public event Action OnShow;
	
	/// <summary>
	/// 非表示時に削除するかどうか
	/// Falseの場合、離れてもオブジェクトは残りますので、呼び出し側で削除する必要があります
	/// </summary>
	protected bool destroyOnHide = true;

	private float FadeAlpha
	{
		get { return alphaType == PopUpAlphaType.Light ? FadeAlphaLight : FadeAlphaDark; }
	}

	/// <summary>
	/// Input stays blocked until OnShow fires or a subclass calls releaseShowBlock; the two prefab
	/// loads are nested, so the callback runs only after both have finished.
	/// </summary>
	public static void CreateInstance(Action<T> callback = null, PopUpAlphaType alphaType = PopUpAlphaType.Light)
	{
		InputBlocker.Instance.Block();

		ResourceManager.Instance.InstantiatePrefab("Popup/Base", top =>
		{
			top.name = "PopupCanvas";
			SceneManager.Instance.AddCurrentSceneObject(top);

			var script = top.AddComponent<T>();
			var backgroundTransform = top.transform.Find("Background");
			script.backgroundImage = backgroundTransform.GetComponent<Image>();
			script.backgroundButton = backgroundTransform.GetComponent<Button>();
			script.backgroundButton.AddCancelSE();
			script.backgroundButton.gameObject.SetActive(false);
			script.alphaType = alphaType;
			script.OnShow += InputBlocker.Instance.Release;

			var name = typeof(T).Name;
			// The type name must contain "Popup": AchievePopup loads Popup/Achieve, and a name
			// without it makes IndexOf return -1, which Substring rejects.
			var targetName = name.Substring(0, name.IndexOf("Popup"));
			ResourceManager.Instance.InstantiatePrefab("Popup/" + targetName, obj =>
															{
																obj.name = name;
																obj.transform.SetParent(top.transform); // Memo:SetParentだけだと1フレーム後に実行されてしまう。
																script.main = obj;
																// initialize runs after main is assigned, so
																// subclasses can use getChild in it.
																script.initialize();
																if (callback != null)
																{
																	callback(script);
																}
															});
		});
	}

	protected virtual void initialize()
	{
	}

	public virtual void Show()
	{
		// When the slide ends, iTween calls onShowed by name on this object, which raises OnShow.
		iTween.MoveTo(main, iTween.Hash(
			"position", Vector3.zero,
			"time", FadeTime, "easetype", iTween.EaseType.easeOutBack,
			"oncomplete", "onShowed", "oncompletetarget", gameObject,
			"ignoretimescale", true));

		fade(0, FadeAlpha);

		// A background tap hides the popup; Hide removes this listener again.
		backgroundButton.gameObject.SetActive(true);
		backgroundButton.onClick.AddListener(Hide);
	}

	/// <summary>
	/// Raises OnShow at once with no tweens; isHideImmediately chooses whether a background tap
	/// hides with or without the slide.
	/// </summary>
	public void ShowImmediately(bool isHideImmediately = true)
	{
		onShowed();
		main.transform.position = Vector3.zero;
		backgroundButton.gameObject.SetActive(true);
		fadeUpdate(FadeAlpha);

		if (isHideImmediately)
		{
			backgroundButton.onClick.AddListener(HideImmediately);
		}
		else
		{
			backgroundButton.onClick.AddListener(Hide);
		}
	}

	private void onShowed()
	{
		if (OnShow != null)
		{
			OnShow();
		}
	}

	public void Hide()
	{
		// After the slide, iTween calls HideImmediately by name to finish closing.
		iTween.MoveTo(main, iTween.Hash(
			"position", new Vector3(0, HideY, 0),
			"time", FadeTime, "easetype", iTween.EaseType.easeInBack,
			"oncomplete", "HideImmediately", "oncompletetarget", gameObject,
			"ignoretimescale", true));

		fade(FadeAlpha, 0);

		// Both listeners are removed so that further background taps during the slide do nothing.
		backgroundButton.onClick.RemoveListener(Hide);
		backgroundButton.onClick.RemoveListener(HideImmediately);
	}

	public void HideImmediately()
	{
		backgroundButton.gameObject.SetActive(false);

		if (OnClose != null)
		{
			OnClose();
		}

		if (destroyOnHide)
		{
			Destroy(gameObject);
		}
	}

	private void fade(float from, float to)
	{
		// Each frame iTween calls fadeUpdate by name with the current value between from and to.
		iTween.ValueTo(gameObject, iTween.Hash("time", FadeTime, "from", from, "to", to, "onupdate", "fadeUpdate"));
	}

	private void fadeUpdate(float v)
	{
		Color c = backgroundImage.color;
		c.a = v;
		backgroundImage.color = c;
	}

	protected Script getChild<Script>(string name) where Script : Component
	{
		// A plain name is looked up only among main's direct children; a missing child leaves Find
		// returning null.
		return main.transform.Find(name).GetComponent<Script>();
	}

	protected void setCloseButton(bool isHideImmediately = false)
	{
		var closeButton = getChild<Button>("CloseButton");

		if (isHideImmediately)
		{
			closeButton.onClick.AddListener(HideImmediately);
		}
		else
		{
			closeButton.onClick.AddListener(Hide);
		}

		closeButton.AddCancelSE();
	}

	protected Button setLiveStageOKButton()
	{
		var button = getChild<Button>("OK");
		button.AddTapSE();

		return button;
	}

	protected void setLiveStageCloseButton()
	{
		var close = getChild<Button>("Close");
		close.onClick.AddListener(Hide);

		close.AddCancelSE();
	}

	protected void setUnderAdvOrder()
	{
		GetComponent<Canvas>().sortingOrder = (int)SortingOrder.PopUpUnderAdv;
	}

	protected void setBackButton(Action callback = null)
	{
		var button = main.GetComponentInChildren<CanvasButton>();
		button.SetType(CanvasButton.Type.Back, () =>
		{
			button.transform.position = Returner.Instance.BackButtonPosition;
			// The back button closes without the slide, and it cannot be tapped during a tutorial.
			button.ButtonTapped += HideImmediately;
            button.IsEnabled = !TutorialManager.Instance.InTutorial;

			if (callback != null)
			{
				callback();
			}
		});
	}

	protected void releaseShowBlock()
	{
		// Unsubscribing first keeps the block from being released a second time when OnShow later
		// fires.
		OnShow -= InputBlocker.Instance.Release;
		InputBlocker.Instance.Release();
	}
}
