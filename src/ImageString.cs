/*
 * Draws a string as a row of Image children, one per character, created on demand and spaced Width
 * apart. The sprite for a character depends on which setup ran last: Awake uses the inspector
 * sprites, Initialize(Type) looks sprites up by name in the shared Images/number set, and
 * Initialize(SpriteID) loads sprites by a computed ID. SetText needs one of these to have set
 * spriteGetter; it hides spaces and surplus images and, for center or right alignment, shifts the
 * whole row.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Donuts.Common;
using UnityEngine;
using UnityEngine.UI;

public class ImageString : MonoBehaviour
{
	public enum Align
	{
		Left,
		Center,
		Right
	}

	public enum Type
	{
		MyPageLevel,
		MyPageInformation,
		LiveStageGauge,
		LiveStageAchieve,
		LiveStageUnit,
		LiveStageScoreBlue,
		LiveStageScore30,
		LiveStageScore36,
		LiveStageScore48,
		LiveStageIntimateGray,
		LiveStageIntimatePink,
		PvpLimitTime,
		PvpTopTimer,
		PvpTopRecover,
		PvpTopReward,
		PvpResultPink,
		PvpRank,
	}

	/// <summary>
	/// Shared by all instances and loaded once, on the first Initialize(Type) call.
	/// </summary>
	private static Sprite[] staticSprites = null;
	
	[SerializeField]
	private Align align = Align.Left;

	[SerializeField]
	private Sprite[] sprites;

	[SerializeField]
	private CharSpritePair[] customSprites;

	/// <summary>
	/// Local x recorded on the first aligned SetText, so that each later shift starts from it
	/// instead of adding up.
	/// </summary>
	private float? defaultX = null;
	
	private List<Image> images = new List<Image>();

	private Action<int, char> spriteGetter;

	public int Width { get; set; }

	public List<Image> Images
	{
		get { return images; }
	}

	void Awake()
	{
		// Without inspector sprites, spriteGetter stays unset until an Initialize overload runs.
		if (sprites == null || sprites.Length == 0)
		{
			return;
		}

		Width = (int)sprites[0].rect.width;

		spriteGetter = (i, c) =>
									 	{
									 		if (customSprites != null)
									 		{
									 			// Custom pairs win over the digit sprites; the first
									 			// pair with a matching key is used.
									 			var kvp = customSprites.FirstOrDefault(kvp2 => kvp2.Key == c);

									 			if (kvp != null)
									 			{
									 				setSprite(i, kvp.Sprite);
									 				return;
									 			}
									 		}

											// Any other character is treated as a digit indexing
											// sprites, so '7' picks sprites[7].
											var keyInt = Convert.ToInt32(c);
											var zeroInt = Convert.ToInt32('0');
											setSprite(i, sprites[keyInt - zeroInt]);
										};
	}

	public void Initialize(Type type)
	{
		if (staticSprites == null)
		{
			// Memo:リソースを差し替えになった際は下記のPathを変える
			staticSprites = Resources.LoadAll<Sprite>("Images/number");
		}

		var converter = getConverter(type);
		var zero = converter('0');
		// Width comes from the '0' sprite; First throws if no loaded sprite has that name.
		Width = (int)staticSprites.First(s => s.name == zero).rect.width;

		spriteGetter = (i, c) =>
		{
			var name = converter(c);
			setSprite(i, staticSprites.First(s => s.name == name));
		};
	}

	public void Initialize(SpriteID zeroId, SpriteID oneId = SpriteID.None)
	{
		Width = ImagePartsDefMaster.GetByPK((int)zeroId).Width * 2;

		// Digit IDs are spaced by oneId minus zeroId, so zeroId 100 and oneId 102 map '3' to 106;
		// without oneId the IDs run consecutively.
		var step = oneId != SpriteID.None ? (int)oneId - (int)zeroId : 1;
		spriteGetter = (i, c) =>
		{
			var keyInt = Convert.ToInt32(c);
			var zeroInt = Convert.ToInt32('0');
			var id = (SpriteID)((int)zeroId + (step * (keyInt - zeroInt)));

			// The image gets its sprite when the load callback runs.
			ResourceManager.Instance.LoadSprite(id, s => setSprite(i, s));
		};
	}

	public void SetText(object obj)
	{
		var text = obj.ToString();
		for (int i = 0; i < text.Length; i++)
		{
			if (text[i] == ' ')
			{
				// A space hides its slot but still takes up one Width of room.
				getImage(i).gameObject.SetActive(false);
			}
			else
			{
				spriteGetter(i, text[i]);
			}
		}

		// Images left from an earlier, longer text are hidden rather than destroyed.
		for (var i = text.Length; i < images.Count; i++)
		{
			getImage(i).gameObject.SetActive(false);
		}

		if (align != Align.Left)
		{
			if (!defaultX.HasValue)
			{
				defaultX = transform.localPosition.x;
			}

			// Center shifts by half the row and Right by all of it: for "123" with Width 20 and
			// scale 1, Center moves the row to defaultX - 20 and Right to defaultX - 40.
			var alignRate = (align == Align.Center) ? 0.5f : 1.0f;
			var scaleX = alignRate * transform.localScale.x;
			transform.SetLocalPositionX(defaultX.Value - (text.Length - 1) * Width * scaleX);
		}
	}

	private void setSprite(int i, Sprite s)
	{
		var img = getImage(i);
		img.gameObject.SetActive(true);
		img.sprite = s;
		// SetNativeSize sizes each image to its sprite, while spacing stays fixed by Width.
		img.SetNativeSize();
	}

	private Image getImage(int i)
	{
		// Adds images until index i exists, each placed at its index times Width; images made
		// earlier keep their x even if Width changes later.
		while (i >= images.Count)
		{
			var obj = new GameObject("char" + images.Count);
			obj.transform.SetParent(transform, false);
			obj.transform.SetLocalPositionX(images.Count * Width);
			var img = obj.AddComponent<Image>();
			images.Add(img);
		}

		return images[i];
	}

	public void StartNumberAnimation(int step, int from, int to)
	{
		StartCoroutine(animation(step, from, to));
	}

	private System.Collections.IEnumerator animation(int step, int from, int to)
	{
		// Shows one value per frame with integer division, so from 0 to 10 in 3 steps shows 3, 6,
		// then 10; a step of 0 shows nothing.
		for (int i = 1; i <= step; i++)
		{
			SetText(from + ((to - from) * i / step));
			yield return null;
		}
	}

	/// <summary>
	/// Maps a character to a sprite name in Images/number; for example LiveStageScore36 turns '5'
	/// into "4a_tex_5_36".
	/// </summary>
	private Func<char, string> getConverter(Type type)
	{
		switch (type)
		{
		case Type.MyPageLevel:
			return c => "mypage_lv_" + c;
		case Type.MyPageInformation:
			return c => "mypage_tex_" + (c == '+' ? "+" : "wh_" + c);
		case Type.LiveStageGauge:
			return c => "1_tex02_" + (c == '/' ? "bar" : c.ToString());
		case Type.LiveStageAchieve:
			return c => "1a_tex_" + c;
		case Type.LiveStageUnit:
			return c => "3_tex_" + c;
		case Type.LiveStageScoreBlue:
			return c => "4a_tex_" + c + "_30_bl";
		case Type.LiveStageScore30:
			return c => "4a_tex_" + c + "_30";
		case Type.LiveStageScore36:
			return c => "4a_tex_" + c + "_36";
		case Type.LiveStageScore48:
			return c => "4a_tex_" + c + "_48";
		case Type.LiveStageIntimateGray:
			return c => "4c_tex_" + c + "_gr";
		case Type.LiveStageIntimatePink:
			return c => "4c_tex_" + c + "_pk";
		case Type.PvpLimitTime:
			return c => "pvp_live_2_tex_" + c + "_wait";
		case Type.PvpTopTimer:
			return c => "pvp_live_1_tex_" + c;
		case Type.PvpTopRecover:
			return c => "pvp_live_1_tex_" + c + "_recover";
		case Type.PvpTopReward:
			return c => "pvp_live_1_tex_" + c + "_pk";
		case Type.PvpResultPink:
			return c => "pvp_live_4_tex_pk_" + c + "_l";
		case Type.PvpRank:
			return c => "1_tex02_" + c;
		default:
			throw new ArgumentOutOfRangeException("type");
		}
	}
}
