/*
 * Displays the remaining sale time, updated by a coroutine, as two two-digit number fields plus a
 * unit sprite chosen by whether days, hours or only minutes remain.
 */
using UnityEngine;
using UnityEngine.UI;
using Donuts.Common;

public class LimitedShopTimer : MonoBehaviour
{
	const int NumberWidth = 16;
	enum Type
	{
		None,
		Day,
		Hour,
		Minute
	}

	[SerializeField]
	Image unit;

	[SerializeField]
	ImageString leftNumber;

	[SerializeField]
	ImageString rightNumber;

	[SerializeField]
	Sprite[] unitSprites;

	Type currentType;

	public void SetTime(long limitTime)
	{
		leftNumber.Width = NumberWidth;
		rightNumber.Width = NumberWidth;

		StartCoroutine(GameUtility.UpdateTimer(limitTime, time=>OnTimeUpdate(time), null));
	}

	void OnTimeUpdate(long time)
	{
		var timeSpan = System.TimeSpan.FromSeconds(time);
		// For example, 90061 s (1 day 1 h 1 min) gives Day with left 01, and 125 s gives Minute
		// with left 00 and right 02.
		var type = timeSpan.Days > 0 ? Type.Day : (timeSpan.Hours > 0 ? Type.Hour : Type.Minute);
		leftNumber.SetText((type == Type.Day ? timeSpan.Days : timeSpan.Hours).ToString("00"));
		if(type == Type.Minute)
		{
			rightNumber.SetText(timeSpan.Minutes.ToString("00"));
		}
		// currentType starts at None, so the first update always sets a sprite; unitSprites is
		// indexed by the enum value, 1 to 3.
		if(currentType != type)
		{
			unit.sprite = unitSprites[(int)type];
			unit.SetNativeSize();
			currentType = type;
		}
	}
}
