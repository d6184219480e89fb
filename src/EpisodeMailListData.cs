/*
 * One mail entry: the script is mail_{id:D4}.txt and the ruby shows the mail number, so MailNo 3
 * gives MAIL.003. It has no voice data and no screenshot.
 */
using UnityEngine;
using Donuts;

public class EpisodeMailListData : ScenarioListData
{
	protected override string fileName { get { return string.Format("mail_{0:D4}.txt", Id); } }

	public override bool IsMail { get { return true; } }

	public EpisodeMailListData(CharacterMailMaster master)
	{
		Id = master.CharacterMailId;
		Title = master.MailName;
		Ruby = "MAIL." + master.MailNo.ToString("000");
		VoiceMaster = null;
	}

	public override void PreLoad(TaskQueue queue)
	{
		// スクリーンショットが未定
	}
}
