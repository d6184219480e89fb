/*
 * Fills the attack log list from the server response inside a queued step, wrapping each entry in
 * AttackLogListData. task.Next goes to the list manager, so the queue moves on once the list is
 * built.
 */
using UnityEngine;
using System.Linq;
using NetworkModel;

/// <summary>
/// パフォーマッチTopログパネル
/// </summary>
public class PerforMatchLogPanel : PerforMatchTopBase
{
	[SerializeField] private AttackLogListManager listManager;

	public override void Initialize(TaskQueue task, ResTeamBattleMain res)
	{
		// When the log list is null, no step is queued and the panel stays empty.
		if (res.teamBattleTop.teamBattleAttackLogList != null)
		{
			task.Enqueue(() =>
			{
				listManager.MakeList(res.teamBattleTop.teamBattleAttackLogList.Select(p => new AttackLogListData(p)).ToList(), task.Next);
			});
		}
	}
}
