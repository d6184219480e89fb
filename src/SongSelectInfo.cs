/*
 * Shows the picked-up chart in song select: its background, title, type icon, cost and difficulty
 * stars, then starts the chart's BGM.
 */
using NetworkModel;
using UnityEngine;
using UnityEngine.UI;

public class SongSelectInfo : MonoBehaviour
{
	const float TypeIconOffset = -190f;

	[SerializeField] Text title;
	[SerializeField] Image type;
	[SerializeField] Text cost;
	[SerializeField] Image[] stars;
	[SerializeField] Sprite[] typeSprites;
	[SerializeField] Sprite starSprite, starSpriteOn;
	
	public void UpdateInfo(Chart chart)
	{
		BackgroundManager.Instance.SetBackground(chart.GetBGName(), null);
		title.text = chart.chartName;
		// The type icon follows the title text, shifted by the offset, so a title 300 wide puts it
		// at x 110.
		type.transform.SetLocalPositionX(title.preferredWidth + TypeIconOffset);
		type.sprite = typeSprites[chart.type];
		cost.text = chart.resourceNum.ToString();
		for (int i = 0; i < stars.Length; ++i)
		{
			// Uses <, so exactly difficultyStar stars light up, e.g. 2 lights two stars.
			stars[i].sprite = i < chart.difficultyStar ? starSpriteOn : starSprite;
		}
		chart.PlayBGM();
	}
}
