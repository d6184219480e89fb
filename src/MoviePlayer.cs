/*
 * Plays a downloaded movie full screen from ResourceManager's local folder, and does nothing if
 * the file is absent.
 */
using Donuts;
using Donuts.Common;
using UnityEngine;

public static class MoviePlayer
{
    public static void Play(string fileName)
    {
		string filePath = ResourceManager.Instance.LocalFilePath + fileName;
		if (System.IO.File.Exists(filePath)) {
	        Handheld.PlayFullScreenMovie("file://" + filePath);
		}
    }
}
