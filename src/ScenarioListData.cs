/*
 * Adds a ruby line, voice data and the callbacks the scenario list uses to the base entry.
 * HasVoice is true only when voice data exists and is downloaded.
 */
using UnityEngine;

public abstract class ScenarioListData : BaseScenarioListData
{
	public System.Action BackAction;
	public System.Action VoiceCallBack;
    public int secondPickUpId;

    public string Ruby { get; protected set; }
	public VoiceDownloadMaster VoiceMaster { get; protected set; }

	public virtual bool IsMail { get { return false; } }
	public virtual bool HasVoice { get { return VoiceMaster != null && VoiceMaster.IsDownloaded(); } }
}
