/*
 * One intimate event entry: the title comes from the event master, the ruby from the card with the
 * same id, and the voice data is looked up as the intimate kind. The script is
 * intimate_{id:D4}.txt, so id 7 gives intimate_0007.txt, and PreLoad queues the card_chara image
 * for that id.
 */
using UnityEngine;
using Donuts;

public class EpisodeIntimateListData : ScenarioListData
{
	protected override string fileName { get { return string.Format("intimate_{0:D4}.txt", Id); } }

	private string screenShotFileName;

	public override bool IsMail { get { return true; } }

	public EpisodeIntimateListData(IntimateEventMaster master)
	{
		Id = master.IntimateEventId;
		Title = master.IntimateTitle;
		Ruby = CardMaster.GetByPK(Id).CardName;
		const int voiceScenarioKind = (int)VoiceDownloadMaster.VoiceType.Intimate;
		VoiceMaster = VoiceDownloadMaster.GetByPK(voiceScenarioKind, Id);

		screenShotFileName = string.Format("card_chara_{0:D5}.png", Id);
	}

	public override void PreLoad(TaskQueue queue)
	{
		queue.EnqueueLoadTexture(screenShotFileName, t => { ScreenShot = t; });
	}
}
