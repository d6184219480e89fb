/*
 * One scenario of a legend, numbered with the legend's name. Its script path comes from the legend
 * id and scenario type, and PreLoad queues no screenshot.
 */
using UnityEngine;
using Donuts;

public class EpisodeLegendListData : BaseScenarioListData
{
	private LegendScenarioMaster master;

	protected override string fileName { get { return ScenarioKind.Legend.GetFilePath(master.LegendId, master.ScenarioType, 0); } }

	public EpisodeLegendListData(LegendScenarioMaster master, string legendName)
	{
		this.master = master;
		Id = master.LegendScenarioId;
		Number = legendName;
		Title = master.ScenarioName;
	}

	public override void PreLoad(TaskQueue queue)
	{
		// スクリーンショット未定
	}
}
