/*
 * Shows a chart's name and difficulty, and for each achievement entry the user's high value plus
 * the rank rewards, each marked achieved when the user's high rank reaches that reward's rank.
 */
using Donuts.Common;
using UnityEngine;
using UnityEngine.UI;

public class AchievePopup : BasePopUp<AchievePopup>
{
	public void SetData(NetworkModel.Chart chart)
	{
		// Three ideographic spaces separate the chart name from the upper-cased difficulty name.
		main.transform.Find("Name").GetComponent<Text>().text =
			chart.chartName + "\u3000\u3000\u3000" + ((Difficulty)chart.difficulty).ToString().ToUpper();
		setLiveStageCloseButton();

		for (int i = 0; i < chart.achieveRewardList.Length; i++)
		{
			// Child i of main is the row for entry i, and userAchieveList is indexed in step with
			// achieveRewardList.
			var item = main.transform.GetChild(i);
			var number = item.Find("Number").GetComponent<ImageString>();
			number.Initialize(ImageString.Type.LiveStageAchieve);
			number.SetText(chart.userAchieveList[i].highValue);

			var achieveItems = item.GetComponentsInChildren<AchieveItem>();
			var type = ((AchieveType)chart.achieveRewardList[i].achieveType);

			var rankRewards = chart.achieveRewardList[i].rankRewardList;
			// Reward 0 is skipped, so item j shows reward j+1; with reward ranks 1, 2, 3 at
			// indices 1 to 3 and highRank 2, items 0 and 1 are marked achieved and item 2 is not.
			for (int j = 0; j < rankRewards.Length - 1; j++)
			{
				var achieved = chart.userAchieveList[i].highRank >= rankRewards[j + 1].rank;
				achieveItems[j].SetData(type, rankRewards[j + 1], achieved);
			}
		}
	}
}
