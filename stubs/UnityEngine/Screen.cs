// Stand-in for Unity's Screen: a landscape 1136x640 screen by default (SetResolution changes it); the
// rest is state the code sets.
namespace UnityEngine
{
	public sealed class Screen
	{
		private static int w = 1136;
		private static int h = 640;

		public static int width { get { return w; } }
		public static int height { get { return h; } }
		public static float dpi { get { return 326f; } }
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
		public static bool autorotateToPortrait { get; set; } = true;
		public static bool autorotateToPortraitUpsideDown { get; set; } = true;
		public static bool autorotateToLandscapeLeft { get; set; } = true;
		public static bool autorotateToLandscapeRight { get; set; } = true;
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
		public static bool fullScreen { get; set; } = true;

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			w = width;
			h = height;
			fullScreen = fullscreen;
		}
	}
}
