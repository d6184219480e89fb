/*
 * Swaps the sprite's animation to exData when extra mode starts and back to dfData when it ends.
 */
using UnityEngine;

public class SistersTimeAnimeToggler : SistersTimeToggler
{
	[SerializeField]
	protected SsAnimation dfData;

	[SerializeField]
	protected SsAnimation exData;

	public override void OnChange(bool isExtra)
	{
		anime.Animation = !isExtra ? dfData : exData;
	}
}
