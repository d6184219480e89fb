/*
 * Carries a voice download master into the download scene.
 */
using UnityEngine;

public class DownloadLoadParameter : ISceneLoadParameter
{
	public VoiceDownloadMaster Master { get; private set; }

	public DownloadLoadParameter(VoiceDownloadMaster master)
	{
		Master = master;
	}
}
