using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Draws the pages AdvPlayer hands it: text window, speaker, titles, background, effects,
/// characters, items and choices. Transitions count frames and report their end through the
/// events or the callbacks passed in.
/// </summary>
public class AdvPerformer : MonoBehaviour
{
	/// <summary>
	/// Durations are counted in frames; fade() runs frames + 1 steps, so FadeFrame 20 lasts 21
	/// frames. FrameRate turns character fade frames into seconds, e.g. 15 frames into 0.5 s.
	/// </summary>
	const int WindowFrame = 8;
	const int TitleFrame = 45;
	const int FlashFrame = 10;
	const int FadeFrame = 20;
	const int ShakeFrame = 20;
	const float ShakeWidth = 10f;
	const float FrameRate = 30f;

	[SerializeField] GameObject textWindow;
	[SerializeField] GameObject namePlate;
	[SerializeField] Text text;
	[SerializeField] Text speakerName;
	[SerializeField] Text title;
	[SerializeField] Text subTitle;
	[SerializeField] RawImage background;
	[SerializeField] RawImage crossFadeImage;
	[SerializeField] Image backColor;
	[SerializeField] Image filter;
	[SerializeField] RawImage item;
	[SerializeField] Button choiceUpper;
	[SerializeField] Button choiceLower;
	[SerializeField] Text choiceUpperText;
	[SerializeField] Text choiceLowerText;
	[SerializeField] AdvChara[] charas;

	/// <summary>The window is open and the text starts running.</summary>
	public event Action OnTextAnimationFinished;
	/// <summary>The window has closed (WindowClose), so there is no text to wait for.</summary>
	public event Action OnTextCloseAnimationFinished;
	/// <summary>The whole text is shown, by running out or by ShowText.</summary>
	public event Action OnTextUpdate;
	/// <summary>
	/// Raised for both Title and SubTitle once the fade-in has finished.
	/// </summary>
	public event Action OnTitleAnimationFinished;

	/// <summary>
	/// Holds the whole page text; text.text only shows the part that has run so far.
	/// </summary>
	string fullText = string.Empty;
	string[] charaFiles;
	bool windowOpen;
	bool typing;
	/// <summary>
	/// Every Frame call bumps this, so a runText started for an older page sees a different number
	/// and stops without raising events.
	/// </summary>
	int textVersion;

	void Awake()
	{
		// One character slot for each AdvChara.Position.
		int count = Enum.GetValues(typeof(AdvChara.Position)).Length;
		// Slots missing from the inspector are filled with bare AdvChara objects under this
		// transform, so every position index has one.
		if (charas.Length < count)
		{
			var list = new List<AdvChara>(charas);
			while (list.Count < count)
			{
				var go = new GameObject("chara" + list.Count);
				go.transform.SetParent(transform, false);
				list.Add(go.AddComponent<AdvChara>());
			}
			charas = list.ToArray();
		}
		charaFiles = new string[count];

		textWindow.SetActive(false);
		title.gameObject.SetActive(false);
		subTitle.gameObject.SetActive(false);
		crossFadeImage.gameObject.SetActive(false);
		item.gameObject.SetActive(false);
		filter.color = Color.clear;
		hideChoices();
	}

	public void Text(string value)
	{
		// Null becomes empty so runText can take Length and Substring. The text only starts
		// running on Frame.
		fullText = value ?? string.Empty;
		text.text = string.Empty;
	}

	public void SpeakerName(string value)
	{
		speakerName.text = value;
	}

	public void ShowText()
	{
		// Only a running text is completed; otherwise OnTextUpdate would be raised twice for one
		// page.
		if (!typing)
		{
			return;
		}
		typing = false;
		text.text = fullText;
		raise(OnTextUpdate);
	}

	/// <summary>
	/// None keeps the window as it is; WindowOpen and NoNameWindow open it with or without the name
	/// plate; WindowClose closes it.
	/// </summary>
	public void Frame(AdvPage.TextFrame frame)
	{
		// Stops the current run and makes any older runText end at its next version check.
		typing = false;
		++textVersion;

		// Closing runs no text; OnTextCloseAnimationFinished is raised instead.
		if (frame == AdvPage.TextFrame.WindowClose)
		{
			StartCoroutine(closeWindow());
			return;
		}

		// None leaves the name plate as the previous page set it.
		if (frame != AdvPage.TextFrame.None)
		{
			namePlate.SetActive(frame == AdvPage.TextFrame.WindowOpen);
		}
		StartCoroutine(runText(textVersion));
	}

	public void Title(List<string> lines)
	{
		StartCoroutine(showTitle(title, lines));
	}

	public void SubTitle(List<string> lines)
	{
		StartCoroutine(showTitle(subTitle, lines));
	}

	public void ResetSubTitle()
	{
		subTitle.text = string.Empty;
		subTitle.gameObject.SetActive(false);
	}

	public void BackColor(Color color)
	{
		backColor.color = color;
		backColor.gameObject.SetActive(true);
	}

	public void BackGround(string file, Action onFinish)
	{
		ResourceManager.Instance.LoadTexture(file + ".png", t =>
		{
			background.texture = t;
			background.gameObject.SetActive(true);
			onFinish();
		});
	}

	public void Effect(AdvPage.EffectType type, string file, Action callback)
	{
		switch (type)
		{
			case AdvPage.EffectType.FlashYellow:
				// Flashes start fully coloured and fade to clear over FlashFrame frames.
				StartCoroutine(fade(filter, Color.yellow, transparent(Color.yellow), FlashFrame, callback));
				break;
			case AdvPage.EffectType.FlashWhite:
				StartCoroutine(fade(filter, Color.white, transparent(Color.white), FlashFrame, callback));
				break;
			case AdvPage.EffectType.FlashRed:
				StartCoroutine(fade(filter, Color.red, transparent(Color.red), FlashFrame, callback));
				break;
			case AdvPage.EffectType.Shake:
				StartCoroutine(shake(callback));
				break;
			case AdvPage.EffectType.CrossFade:
				ResourceManager.Instance.LoadTexture(file + ".png", t =>
				{
					crossFadeImage.texture = t;
					crossFadeImage.gameObject.SetActive(true);
					// The new image fades in over the background. Only then is it moved into
					// background and the overlay hidden, so the swap does not show.
					StartCoroutine(fade(crossFadeImage, transparent(Color.white), Color.white, FadeFrame, () =>
					{
						background.texture = t;
						crossFadeImage.gameObject.SetActive(false);
						callback();
					}));
				});
				break;
			case AdvPage.EffectType.SlideOut:
			case AdvPage.EffectType.SlideOutBlack:
			case AdvPage.EffectType.BlackOut:
			case AdvPage.EffectType.FadeOut:
				// All these fade the filter to black, and it stays black until an In effect fades
				// it back.
				StartCoroutine(fade(filter, transparent(Color.black), Color.black, FadeFrame, callback));
				break;
			case AdvPage.EffectType.SlideInBlack:
			case AdvPage.EffectType.BlackIn:
			case AdvPage.EffectType.FadeIn:
				StartCoroutine(fade(filter, Color.black, transparent(Color.black), FadeFrame, callback));
				break;
			case AdvPage.EffectType.WhiteOut:
				StartCoroutine(fade(filter, transparent(Color.white), Color.white, FadeFrame, callback));
				break;
			case AdvPage.EffectType.WhiteIn:
				StartCoroutine(fade(filter, Color.white, transparent(Color.white), FadeFrame, callback));
				break;
			case AdvPage.EffectType.FilterGray:
				// Filters are set at once and call back in the same call.
				filter.color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
				callback();
				break;
			case AdvPage.EffectType.FilterSepia:
				filter.color = new Color(0.44f, 0.26f, 0.08f, 0.4f);
				callback();
				break;
			default:
				callback();
				break;
		}
	}

	/// <summary>An empty file name takes the character off; fades are given in frames.</summary>
	public void Position(AdvChara.Position position, string file, int fadeIn, int fadeOut)
	{
		int index = (int)position;
		if (index < 0 || index >= charas.Length)
		{
			return;
		}
		var chara = charas[index];

		// A file of only whitespace also takes the character off.
		if (string.IsNullOrEmpty(file) || file.Trim().Length == 0)
		{
			chara.Hide();
			charaFiles[index] = string.Empty;
			return;
		}

		// AdvChara queues a fade for its next show, so it is set before SetChara.
		if (fadeIn > 0)
		{
			// fadeIn wins when both are above zero.
			chara.FadeIn(fadeIn / FrameRate);
		}
		else if (fadeOut > 0)
		{
			chara.FadeOut(fadeOut / FrameRate);
		}
		chara.SetChara(file);
		charaFiles[index] = file;
	}

	/// <summary>Brightens the character at index and dims the others; -1 brightens all.</summary>
	public void Active(int index)
	{
		for (int i = 0; i < charas.Length; i++)
		{
			if (index < 0 || i == index)
			{
				charas[i].Activate();
			}
			else
			{
				charas[i].Deactivate();
			}
		}
	}

	public void Item(string file, AdvPage.ItemPosition position)
	{
		// The ItemPosition value is used directly as the x position; y is kept.
		item.rectTransform.anchoredPosition = new Vector2((int)position, item.rectTransform.anchoredPosition.y);
		item.gameObject.SetActive(true);
		// The item shows at once with its old texture until the load completes.
		ResourceManager.Instance.LoadTexture(file + ".png", t => item.texture = t);
	}

	public void HideItem()
	{
		item.gameObject.SetActive(false);
	}

	/// <summary>Shows the first two choices; a tap hides them and hands back the text and tag.</summary>
	public void Choice(List<KeyValuePair<string, string>> choices, Action<string, string> onChosen)
	{
		var buttons = new[] { choiceUpper, choiceLower };
		var texts = new[] { choiceUpperText, choiceLowerText };
		// Choices past the second are ignored, and a button with no choice is left as it is.
		for (int i = 0; i < buttons.Length && i < choices.Count; i++)
		{
			// Declared inside the loop so each listener keeps its own choice.
			var choice = choices[i];
			texts[i].text = choice.Key;
			// Clears the handler from an earlier page so one tap does not call both.
			buttons[i].onClick.RemoveAllListeners();
			buttons[i].onClick.AddListener(() =>
			{
				// Hidden before onChosen so the callback can show new choices.
				hideChoices();
				onChosen(choice.Key, choice.Value);
			});
			buttons[i].gameObject.SetActive(true);
		}
	}

	public void WaitForFrame(int frames, Action onDone)
	{
		StartCoroutine(waitForFrame(frames, onDone));
	}

	/// <summary>Clears what belongs to the previous page only.</summary>
	public void Refresh()
	{
		title.gameObject.SetActive(false);
		hideChoices();
	}

	void hideChoices()
	{
		choiceUpper.gameObject.SetActive(false);
		choiceLower.gameObject.SetActive(false);
	}

	IEnumerator runText(int version)
	{
		// The window opens only once; later pages start typing at once. A newer Frame during the
		// WindowFrame wait ends this run.
		if (!windowOpen)
		{
			textWindow.SetActive(true);
			windowOpen = true;
			for (int i = 0; i < WindowFrame; i++)
			{
				yield return null;
			}
			if (version != textVersion)
			{
				yield break;
			}
		}

		typing = true;
		raise(OnTextAnimationFinished);

		// One character a frame; ShowText or a newer page ends the run.
		for (int shown = 1; shown <= fullText.Length && typing && version == textVersion; shown++)
		{
			// One more character each frame: 60 characters take 60 frames, 2 s at FrameRate.
			text.text = fullText.Substring(0, shown);
			yield return null;
		}

		// Only a run that reached the end raises OnTextUpdate here; ShowText raises it itself.
		if (typing && version == textVersion)
		{
			typing = false;
			raise(OnTextUpdate);
		}
	}

	IEnumerator closeWindow()
	{
		if (windowOpen)
		{
			windowOpen = false;
			for (int i = 0; i < WindowFrame; i++)
			{
				yield return null;
			}
			textWindow.SetActive(false);
		}
		// Raised even when the window was already closed, so the caller always gets it.
		raise(OnTextCloseAnimationFinished);
	}

	IEnumerator showTitle(Text target, List<string> lines)
	{
		target.text = string.Join("\n", lines.ToArray());
		target.gameObject.SetActive(true);
		// Fades only the alpha of the text's own colour, from 0 to 1 over TitleFrame.
		yield return StartCoroutine(fade(target, transparent(target.color), opaque(target.color), TitleFrame, null));
		raise(OnTitleAnimationFinished);
	}

	IEnumerator fade(Graphic target, Color from, Color to, int frames, Action onDone)
	{
		// i runs up to frames inclusive, so the last colour set is exactly to.
		for (int i = 0; i <= frames; i++)
		{
			target.color = Color.Lerp(from, to, (float)i / frames);
			yield return null;
		}
		if (onDone != null)
		{
			onDone();
		}
	}

	IEnumerator shake(Action onDone)
	{
		var origin = transform.localPosition;
		for (int i = 0; i < ShakeFrame; i++)
		{
			// Moves this whole object, alternating +ShakeWidth and -ShakeWidth each frame, then
			// puts it back.
			transform.localPosition = origin + new Vector3((i % 2 == 0) ? ShakeWidth : -ShakeWidth, 0, 0);
			yield return null;
		}
		transform.localPosition = origin;
		onDone();
	}

	IEnumerator waitForFrame(int frames, Action onDone)
	{
		for (int i = 0; i < frames; i++)
		{
			yield return null;
		}
		onDone();
	}

	/// <summary>
	/// The RGB is kept so a Lerp between the two changes only alpha.
	/// </summary>
	static Color transparent(Color color)
	{
		color.a = 0f;
		return color;
	}

	static Color opaque(Color color)
	{
		color.a = 1f;
		return color;
	}

	static void raise(Action action)
	{
		if (action != null)
		{
			action();
		}
	}
}
