// Stand-in for Unity's Application: folders from settings, Android platform, scene loads through EngineLoop; OpenURL, Quit and screenshots only record.
namespace UnityEngine
{
	public class Application
	{
		public static string persistentDataPath { get { return EngineLoop.PersistentDataPath; } }
		public static string streamingAssetsPath { get { return EngineLoop.StreamingAssetsPath; } }
		public static RuntimePlatform platform { get { return EngineLoop.Platform; } }
		public static bool isEditor { get { return platform == RuntimePlatform.OSXEditor || platform == RuntimePlatform.WindowsEditor || platform == RuntimePlatform.LinuxEditor; } }
		/// <summary>
		/// Defaults to 30 here, unlike Unity's -1; EngineLoop reads it as the frame rate it steps.
		/// </summary>
		public static int targetFrameRate { get; set; } = 30;

		public static AsyncOperation LoadLevelAdditiveAsync(string levelName) { return EngineLoop.LoadScene(levelName); }

		public static void OpenURL(string url) { EngineLoop.Record("OpenURL " + url); }
		public static void Quit() { EngineLoop.Record("Quit"); }
		public static void CaptureScreenshot(string filename) { EngineLoop.Record("CaptureScreenshot " + filename); }
	}
}
