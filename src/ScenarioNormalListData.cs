/*
 * Scout episode entry that shows the episode master's number and name. Deciding reloads the
 * episode list with one entry per scout scenario and releases input once the reload is done.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Donuts;
using Donuts.Common;

public class ScenarioNormalListData : ScenarioListData
{
	private const string FileNameBase = "ss_scout_{0:D3}_01.jpg";
	private EpisodeListManager listManager;
	private List<ScoutScenarioMaster> scenarioMasterList;

	public ScenarioNormalListData(long id, List<ScoutScenarioMaster> scenarioMasterList, EpisodeListManager listManager)
	{
		this.listManager = listManager;
		this.scenarioMasterList = scenarioMasterList;
		var episodeMaster = ScoutEpisodeMaster.GetByPK(id);

		Id = id;
		Number = episodeMaster.EpisodeNumber;
		Title = episodeMaster.EpisodeName;
		Ruby = string.Empty;

		const int voiceScenarioKind = (int)VoiceDownloadMaster.VoiceType.Scout;
		// Voice data is looked up by the previous id, so episode 3 uses 2.
		VoiceMaster = VoiceDownloadMaster.GetByPK(voiceScenarioKind, (id-1));
	}

    /// <summary>
    /// Episode 1 always counts as having voice, whatever its voice data says.
    /// </summary>
    public override bool HasVoice { get { return Id == 1 || base.HasVoice; } }

    public override void PreLoad(TaskQueue queue)
	{
		// Episode 1 uses the fixed image; other episodes use the previous id with chapter 01, so
		// episode 4 gives ss_scout_003_01.jpg.
		var fileName = Id != 1 ? string.Format(FileNameBase, Id - 1) : "ss_scout_000_00.jpg";
		queue.EnqueueLoadTexture(fileName, t => { ScreenShot = t; });
	}
	
	public override void OnDecide()
	{
		InputBlocker.Instance.Block();
		var queue = new TaskQueue();
		SingletonMonoBehaviour<Returner>.Instance.OnBackButtonTapped += BackAction;
		var parameters = scenarioMasterList.Select(m =>
		{
			var dat = new EpisodeNormalListData(m);
			return (BaseScenarioListData)dat;
		}).ToList();
		queue.Enqueue(() => listManager.Reload(parameters, InputBlocker.Instance.Release));

		queue.Start();
	}
}
