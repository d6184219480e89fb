/*
 * Sets up one rank reward entry. Entries not yet achieved get the base sprite, the reward icon and
 * a padded reward count. Every entry opens a condition popup when it is tapped.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchieveItem : MonoBehaviour
{
	[SerializeField] Image baseImage;
	[SerializeField] Image icon;
	[SerializeField] ImageString number;
	[SerializeField] Button button;
	[SerializeField] Sprite baseSprite;

	public void SetData(AchieveType type, NetworkModel.RankReward reward, bool isAchieved)
	{
		if (isAchieved)
		{
			icon.SetNativeSize();
		}
		else // 達成してないアイテムは埋まってない時のspriteと背景を指定する
		{
			baseImage.sprite = baseSprite;
			((RewardType)reward.rewardType).GetIconAndName(tex => icon.sprite = tex.ToSprite());
			number.Initialize(ImageString.Type.LiveStageAchieve);
			// The {0,5} format right-aligns the count in five characters, so 12 becomes three
			// spaces followed by 12.
			number.SetText(string.Format("{0,5}", reward.rewardNum));
		}

		button.onClick.AddListener(delegate
		{
			BasePopUp<AchieveConditionPopup>.CreateInstance(popup =>
			{
				popup.SetData(type, reward, isAchieved);
				popup.Show();
			}, PopUpAlphaType.Light);
		});
	}
}
