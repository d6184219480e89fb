/*
 * Tabbed raid battle list manager. SetUp sets the list position and runs the base setup, then
 * queues the HP gauge and the win and lose icon sprites that each node reads when it fills its
 * row.
 */
using System.Collections.Generic;
using UnityEngine;
using Donuts;

public class RaidBattleListManager : TabListManagerBase<RaidBattleListData, RaidBattleScrollList>
{
	public Sprite GaugeImage { get; private set; }
	public Sprite WinImage { get; private set; }
	public Sprite LoseImage { get; private set; }

	public override void SetUp(TaskQueue queue, List<List<RaidBattleListData>> dataList)
	{
		position = new Vector2(0, -3);
		base.SetUp(queue, dataList);
		queue.EnqueueLoadSprite(SpriteID.RaidBattleHpGauge, s => { GaugeImage = s; });
		queue.EnqueueLoadSprite(SpriteID.IconWin, s => { WinImage = s; });
		queue.EnqueueLoadSprite(SpriteID.IconLose, s => { LoseImage = s; });
	}
}
