/*
 * Shows one chart in the carousel. SetData loads the jacket, then either shows a locked state or
 * fills in rank icons, a new marker and a sub label. Pickup and RemovePickup resize and rescale
 * the node, and Pickup also reports the chart through the callback stored by Initialize, so
 * Initialize must run first. A tap decides the chart only while it is picked up and selectable.
 */
using NetworkModel;
using UnityEngine;
using UnityEngine.UI;

public class ChartNode : CarouselNode
{

	[SerializeField] RawImage jacket;
	[SerializeField] RawImage subLabel;
	[SerializeField] LayoutElement size;
	[SerializeField] Transform lockedImage;
	[SerializeField] Text lockedLevel;
	[SerializeField] Transform scaler;
	[SerializeField] Transform iconContainer;
	[SerializeField] Image[] icons;
	[SerializeField] RankIcon[] iconSprites;
	[SerializeField] Sprite newSprite;
	public uTools.uTweenAlpha Fader;

	readonly Color LockedColor = new Color(0.3f, 0.3f, 0.3f);
	Chart chart;
	System.Action<Chart> onPickupChange;
	System.Action<Chart> onDecide;
	/// <summary>
	/// The pickup size divided by the default size is 1.5, and the 0.6666667 scale used when not
	/// picked up is its inverse, 200/300.
	/// </summary>
	const float PickupSize = 300f;
	const float DefaultSize = 200f;

	public bool IsPickuped { get; private set; }

	[System.Serializable]
	struct RankIcon
	{
		public Sprite[] Rank;
	}

	public void Initialize(System.Action<Chart> onPickupChange, System.Action<Chart> onDecide)
	{
		this.onPickupChange = onPickupChange;
		this.onDecide = onDecide;
	}

	public void SetData(TaskQueue task, Chart chart)
	{
		this.chart = chart;

		gameObject.SetActive(true);

		task.EnqueueLoadTexture(chart.GetJacketName(), tex => jacket.texture = tex);

		if (!chart.IsSelectable)
		{
			lockedImage.gameObject.SetActive(true);
			lockedLevel.text = "Lv" + chart.openLevel;
			jacket.color = LockedColor;
			// Locked charts stay at default size and skip the icon and label setup below.
			RemovePickup();
			return;
		}

		// icons is indexed by position in userAchieveList, so it needs at least as many slots. A
		// highRank of 0 hides the slot; otherwise the sprite comes from the set for that
		// achieveType at that rank.
		for( int i=0; i<chart.userAchieveList.Length; i++ )
		{
			NetworkModel.UserAchieve achieve = chart.userAchieveList[i];
			if (achieve.highRank==0)
			{
				icons[i].enabled = false;
			}
			else
			{
				icons[i].enabled = true;
				icons[i].sprite = iconSprites[achieve.achieveType].Rank[achieve.highRank];
				icons[i].SetNativeSize();
			}
		}

		// The new marker reuses the last icon slot and replaces any rank icon set there.
		if (chart.IsNew)
		{
			var icon = icons[icons.Length - 1];
			icon.enabled = true;
			icon.sprite = newSprite;
			icon.SetNativeSize();
		}

		if (chart.categorySub2 != 0)
		{
			task.EnqueueLoadTexture("music_sub_" + chart.categorySub2.ToString("000") + ".png", tex => {
				subLabel.texture = tex;
				subLabel.enabled = true;
			});
		}

		if (IsPickuped)
			Pickup();
		else RemovePickup();
	}
    public override void Pickup()
    {
		size.minWidth = PickupSize;
		size.minHeight = PickupSize;
		iconContainer.SetLocalScale(1);
		scaler.SetLocalScale(1);
		onPickupChange(chart);
		IsPickuped = true;
    }

    public override void RemovePickup()
    {
		size.minWidth = DefaultSize;
		size.minHeight = DefaultSize;
		iconContainer.SetLocalScale(0.6666667f);
		scaler.SetLocalScale(0.6666667f);
		IsPickuped = false;
    }

	public void OnTap()
	{ 
		if (IsPickuped && chart.IsSelectable)
		{
			onDecide(chart);
		}
	}

	public void OnLongTap()
	{
		// チュートリアル中にクリアランク一覧だけ見れてしまうバグの対応
		if (TutorialManager.Instance.InTutorial)
		{
			return;
		}

		BasePopUp<AchievePopup>.CreateInstance(popup =>
		{
			popup.SetData(chart);
			popup.Show();
		}, PopUpAlphaType.Dark);
	}
}
