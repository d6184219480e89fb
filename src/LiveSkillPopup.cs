/*
 * Shows the leader skills of a live stage, one item per leader, and never opens during the
 * tutorial.
 */
using Donuts;
using NetworkModel;
using UnityEngine;

public class LiveSkillPopup : BasePopUp<LiveSkillPopup>
{
	public static void CreateInstance(ILiveStageLeader[] leaders, ChartType chartType, bool isMe)
	{
		if (TutorialManager.Instance.InTutorial)
		{
			return;
		}
		CreateInstance(delegate (LiveSkillPopup popup)
		{
			popup.SetData(leaders, chartType, isMe);
			popup.Show();
		});
	}

	public void SetData(ILiveStageLeader[] leaders, ChartType chartType, bool isMe)
	{
		// Only for the player's own side is the guest background swapped for the own background.
		if (isMe)
		{
			main.transform.Find("GuestBG").gameObject.SetActive(false);
			main.transform.Find("MeBG").gameObject.SetActive(true);
		}
		LiveSkillPopupItem[] components = main.GetComponentsInChildren<LiveSkillPopupItem>();
		// Items are matched to leaders by index in child order, so leaders needs an entry for
		// every item.
		for (int i = 0; i < components.Length; i++)
		{
			components[i].SetData(leaders[i], chartType);
		}
		setLiveStageCloseButton();
	}
}
