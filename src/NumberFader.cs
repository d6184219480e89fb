/*
 * Shows a multi-digit number on sprites that fade in, stay for displayTime and fade out again;
 * Start hides them all.
 */
using UnityEngine;

public class NumberFader : MonoBehaviour
{
	[SerializeField]
	private float fadeTime;

	[SerializeField]
	private float displayTime;

	[SerializeField]
	private SsSprite[] numbers;

	// Use this for initialization
	void Start ()
	{
		numbers.ForEach(s =>
		{
			s.SetAlpha(0f);
		});
	}

	/// <summary>
	/// ビュー更新
	/// </summary>
	public void UpdateNumber(int number)
	{
		SetNumberInAnimation(numbers, number);

		numbers.ForEach(s =>
		{
			s.Fade(fadeTime, 1f, -1f);
			s.StartCoroutine(GameUtility.WaitSeconds(() =>
			{
				s.Fade(fadeTime, 0f, -1f);
			}, displayTime));
		});
	}

	/// <summary>
	/// 各桁ごとに数字を刺す
	/// </summary>
	public void SetNumberInAnimation(SsSprite[] animations, int number)
	{
		// Digits go least significant first: 345 on three sprites gives frames 5, 4, 3. Spare
		// sprites get 0, and digits beyond the sprite count are dropped.
		foreach (var anime in animations)
		{
			anime.AnimFrame = number % 10;
			number /= 10;
		}
	}
}
