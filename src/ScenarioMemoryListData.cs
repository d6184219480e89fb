/*
 * Memory scenario entry numbered MEMORY. plus the three-digit id, titled from its master and
 * carrying memory voice data. Its script is memory_{id:D4}.txt and its screenshot
 * ss_memory_{id:D3}.jpg, so id 5 gives memory_0005.txt and ss_memory_005.jpg.
 */
using Donuts;
using UnityEngine;

public class ScenarioMemoryListData : ScenarioListData
{
	private const string FileNameBase = "ss_memory_{0:D3}.jpg";

	protected override string fileName { get { return string.Format("memory_{0:D4}.txt", Id); } }

	public ScenarioMemoryListData(long id)
	{
		var memoryScenarioMaster = MemoryScenarioMaster.GetByPK(id);

		Id = id;
		Number = "MEMORY." + id.ToString("D3");
		Title = memoryScenarioMaster.ScenarioName;
		Ruby = string.Empty;
		const int voiceScenarioKind = (int)VoiceDownloadMaster.VoiceType.Memory;
		VoiceMaster = VoiceDownloadMaster.GetByPK(voiceScenarioKind, id);
    }

	public override void PreLoad(TaskQueue queue)
	{
		var fileName = string.Format(FileNameBase, Id);
		queue.EnqueueLoadTexture(fileName, t => { ScreenShot = t; });
	}
}
