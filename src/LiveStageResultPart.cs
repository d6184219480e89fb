/*
 * Base for result panels: Show activates the panel and plays its child FrameTweens, and Hide
 * reverses the tweens Show found, so Show must run first.
 */
using UnityEngine;

public class LiveStageResultPart : MonoBehaviour
{
	protected const int AnimeStep = 20;

	FrameTween[] tweens;

	public void Show()
	{
		gameObject.SetActive(true);
		tweens = GetComponentsInChildren<FrameTween>();
		tweens.ForEach(t => t.StartTween());
	}

	public void Hide()
	{
		tweens.ForEach(t =>
		{
			if (t != null)
				t.StartReverseTween();
		});
	}
}
