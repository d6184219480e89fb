/*
 * Fills a popup describing one achievement rank reward: the condition text with the reward's
 * border value, an optional achieved mark, the reward icon and name with its count, and an OK
 * button that hides the popup.
 */
using Donuts.Common;
using Donuts.Tracking;
using Live;
using UnityEngine;
using UnityEngine.UI;

public class AchieveConditionPopup : BasePopUp<AchieveConditionPopup>
{
	public void SetData(AchieveType type, NetworkModel.RankReward reward, bool isAchieved)
	{
		// Message IDs are assumed to run consecutively from LiveStageCondition01 in AchieveType
		// order.
		var message = MessageManager.GetMessage((MessageID)((int)MessageID.LiveStageCondition01 + (int)type), new object[] { reward.border });
		getChild<Text>("Condition").text = message;

		// The mark is only ever enabled here, never disabled, so an unachieved reward relies on
		// the prefab starting with it off.
		if (isAchieved)
		{
			getChild<Image>("Achieved").enabled = true;
		}

		var itemText = getChild<Text>("Item");
		// The icon texture is set in the callback passed to GetIconAndName, which may run after
		// this line.
		itemText.text = ((RewardType)reward.rewardType).GetIconAndName(tex => getChild<RawImage>("Icon").texture = tex);
		itemText.text += " × " + reward.rewardNum;

		var ok = setLiveStageOKButton();
		ok.onClick.AddListener(Hide);
	}
}
