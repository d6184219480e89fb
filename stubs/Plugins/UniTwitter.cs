// Stand-in for the UniTwitter share-sheet plugin: no sheet opens; each share is recorded in UniTwitter.Calls and logged.
using System.Collections.Generic;

public static class UniTwitter
{
	// One entry per call: "Share", the message, the image path.
	public static readonly List<string[]> Calls = new List<string[]>();

	public static void Share(string message, string imagePath)
	{
		Calls.Add(new[] { "Share", message, imagePath });
		UnityEngine.Debug.Log("[UniTwitter] Share " + message + " " + imagePath);
	}
}
