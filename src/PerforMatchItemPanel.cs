/*
 * Builds the item list on the top screen once the task queue reaches this panel's step. Each owned
 * item becomes a PopupItemListData that carries its count. The list manager also gets the bonus
 * and gauge managers, and it gets task.Next so the queue only moves on when the list is finished.
 */
using System.Collections.Generic;
using NetworkModel;
using UnityEngine;

/// <summary>
/// パフォーマッチTopアイテムパネル
/// </summary>
public class PerforMatchItemPanel : PerforMatchTopBase
{
	[SerializeField] private PerforMatchTopBonus bonusManager;
	[SerializeField] private PerforMatchEpGauge gaugeManager;
	[SerializeField] private TeamBattleItemListManager listManager;

	public override void Initialize(TaskQueue task, ResTeamBattleMain res)
	{
		task.Enqueue(() =>
		{
			var itemList = new List<PopupItemListData>();

			foreach (var list in res.teamBattleUserStatus.userItemList)
			{
				var item = new PopupItemListData(list.Master);
				item.SetCurrentItemNumber(list.itemNum);
				itemList.Add(item);
			}

			listManager.MakeList(itemList, bonusManager, gaugeManager, task.Next);
		});
	}
}
