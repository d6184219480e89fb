/*
 * Legend entry in the scenario list. It shows EX EPISODE plus the three-digit legend id, looks up
 * legend voice data, and queues ss_legend_{id:D3}.jpg as its screenshot.
 */
using System.Collections.Generic;
using System.Linq;
using Donuts;
using Donuts.Common;
using UnityEngine;

public class ScenarioLegendListData : ScenarioListData
{
	private const string FileNameBase = "ss_legend_{0:D3}.jpg";
	private EpisodeListManager listManager;
	private string legendName;
	private List<long> scenarioIds;

	public ScenarioLegendListData(long id, List<long> scenarioIds, EpisodeListManager listManager)
	{
		this.listManager = listManager;
		this.scenarioIds = scenarioIds;
		var legendMaster = LegendMaster.GetByPK(id);
		legendName = legendMaster.LegendName;

		Id = id;
		Number = "EX EPISODE." + legendMaster.LegendId.ToString("D3");
		Title = legendMaster.LegendName;
		Ruby = string.Empty;
		const int voiceScenarioKind = (int)VoiceDownloadMaster.VoiceType.Legend;
		VoiceMaster = VoiceDownloadMaster.GetByPK(voiceScenarioKind, id);
	}

	public override void PreLoad(TaskQueue queue)
	{
		var fileName = string.Format(FileNameBase, Id);
		queue.EnqueueLoadTexture(fileName, t => { ScreenShot = t; });
	}

	public override void OnDecide()
	{
		InputBlocker.Instance.Block();
		var queue = new TaskQueue();
		SingletonMonoBehaviour<Returner>.Instance.OnBackButtonTapped += BackAction;
		// Deciding builds the legend's scenarios and reloads the episode list with them. Only
		// scenarios whose ids are in scenarioIds are kept, in master order.
		var legendScenarioMasterListAll =
			MasterBase<LegendScenarioMaster>.FindAll(m => m.LegendId == Id);
		var parameters = legendScenarioMasterListAll.Where(m => scenarioIds.Contains(m.LegendScenarioId)).Select(m =>
		{
			var dat = new EpisodeLegendListData(m, legendName);
			return (BaseScenarioListData)dat;
		}).ToList();
		// The reload callback releases the input block set at the start.
		queue.Enqueue(() => listManager.Reload(parameters, InputBlocker.Instance.Release));
		queue.Start();
	}
}
