/*
 * Shows the top teams of the ranking, ordered by the rank field from lowest to highest. Each slot
 * gets its team and its point total.
 */
using System;
using System.Linq;
using UnityEngine;
using NetworkModel;

/// <summary>
/// パフォーマッチTopランキングパネル
/// </summary>
public class PerforMatchRankPanel : PerforMatchTopBase
{


	[SerializeField] private PerforMatchEntryTeamInfo[] rankInfos;
	[SerializeField] private ImageString[] points;

    public override void Initialize(TaskQueue task, ResTeamBattleMain res)
    {
        
        var data = res.teamBattleTop.teamBattleRankingList.OrderBy(d => d.rank).ToArray();

        // The server list must have at least as many entries as rankInfos, and points needs the
        // same length. The displayed rank is the slot position i+1, not the rank value itself.
        for (int i=0;i<rankInfos.Length;i++)
        {
            rankInfos[i].Initialize(task, i+1, data[i].team);

			points[i].Initialize(ImageString.Type.LiveStageScoreBlue);
			points[i].SetText(data[i].point);
        }
    }
}
