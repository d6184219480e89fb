/*
 * Fades the sprite in over half a second when extra mode starts and out when it ends.
 */
using UnityEngine;

public class SistersTimeFader : SistersTimeToggler
{
	private const float FadeTime = 0.5f;

	void Start()
	{
		anime.SetAlpha(0f);
	}

	public override void OnChange(bool isExtra)
	{
		anime.Fade(FadeTime, !isExtra ? 0 : 1);
	}
}
