/*
 * One scout scenario entry whose script path is built from the master's city, area and scenario
 * type.
 */
using UnityEngine;
using Donuts;

public class EpisodeNormalListData : BaseScenarioListData
{
	private const string FileNameBase = "ss_scout_{0:D3}_{1:D2}.jpg";
	private ScoutScenarioMaster master;
	private string screenShotFileName;

	protected override string fileName { get { return (ScenarioKind.Scout).GetFilePath(master.CityId, master.AreaId, master.ScenarioType); } }


	public EpisodeNormalListData(ScoutScenarioMaster master)
	{
		this.master = master;
		Id = master.ScoutScenarioId;
		Number = master.ScenarioNumber;
		Title = master.ScenarioName;
		screenShotFileName = "ss_scout_000_00.jpg";

		// Episode 1 keeps the fixed image; other episodes use the previous episode number, so
		// episode 3 chapter 2 gives ss_scout_002_02.jpg.
		if (master.EpisodeId != 1)
		{
			screenShotFileName = string.Format(FileNameBase, master.EpisodeId - 1, master.ChapterId);
		}
	}

	public override void PreLoad(TaskQueue queue)
	{
		queue.EnqueueLoadTexture(screenShotFileName, t => { ScreenShot = t; });
	}
}
