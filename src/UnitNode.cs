/*
 * Carousel node for one unit: fills member icons, collects leaders for the skill popup, and
 * reports pickups through a callback.
 */
using Donuts;
using Donuts.Common;
using Donuts.Script;
using NetworkModel;
using System;
using UnityEngine;

public class UnitNode : CarouselNode
{
	[SerializeField]
	private LiveStageIcon[] icons;
	private ChartType chartType;

	private ILiveStageLeader[] leaders = new ILiveStageLeader[3];
	private Action onPickupChange;

	public void Initialize(LiveStageUnit unit, ChartType chartType, Action onPickupChange)
	{
		gameObject.SetActive(true);
		this.chartType = chartType;
		this.onPickupChange = onPickupChange;

		foreach (UnitMemberDetail memberDetail in unit.unitMemberList)
		{
			icons[memberDetail.memberNumber - 1].SetData(memberDetail, chartType);

			// Member numbers are 1-based; members 1, 4 and 7 are leaders, for example 4 % 3 == 1
			// stores member 4 at 4 / 3 = 1.
			if (memberDetail.memberNumber % 3 == 1)
			{
				leaders[memberDetail.memberNumber / 3] = memberDetail;
			}
		}
	}

	public void OnLongTap()
	{
		LiveSkillPopup.CreateInstance(leaders, chartType, true);
	}

	public override void Pickup()
	{
		onPickupChange();
		base.Pickup();
	}
}
