/*
 * Draws a number as a row of sprites. Each sprite shows one digit, cut from a picture sheet laid
 * out three digits per row in 66-pixel squares.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>バトルで使われる文字を描画する。</summary>
public class BattleSpriteString : MonoBehaviour
{
	private enum SsSpriteIndex
	{
		Pict = 1
	}

	private const int PictSideLength = 66;
	private const int PictInRow = 3;

	[SerializeField]
	private List<SsSprite> spriteList = null;
	[SerializeField]
	private Texture color = null;

	public void Init()
	{
		foreach (var s in spriteList)
		{
			s.gameObject.SetActive(true);
			s.SetTextureAtIndex((int)SsSpriteIndex.Pict, color);
		}
	}

	/// <summary>指定のボリュームを描画する。</summary>
	public System.Collections.IEnumerator Play(object volume, System.Action callback = null)
	{
		var volumeStr = volume.ToString();
		// Digits are handled from the last character to the first, one per frame, and each goes to
		// the sprite whose index matches its character position.
		for (var i = volumeStr.Length - 1; i >= 0; i--)
		{
			int number = int.Parse(volumeStr[i].ToString());
			var ss = spriteList[i];
			// Digit n sits at column n % 3 and row n / 3. For 7 that is column 1, row 2, so the
			// area starts at left 66, top 132.
			int left = PictSideLength * (number % PictInRow);
			int top = PictSideLength * (number / PictInRow);
			ss.ChangePictArea((int)SsSpriteIndex.Pict, left, top, PictSideLength, PictSideLength);
			GameUtility.Replay(ss);
			yield return null;
		}

		// The callback runs when the sprite for the first character finishes; the handler then
		// clears the sprite's handler list.
		spriteList[0].AnimationFinished += ss =>
		{
			if (callback != null)
			{
				callback.Invoke();
			}
			ss.AnimationFinished = null;
		};
	}
}
