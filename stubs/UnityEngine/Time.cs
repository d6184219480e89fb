// Stand-in for Unity's Time: the clock of EngineLoop's frames (deterministic; realtimeSinceStartup is unscaled frame time).
namespace UnityEngine
{
	public class Time
	{
		private static float scale = 1f;

		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float unscaledTime { get; internal set; }
		public static float realtimeSinceStartup { get { return unscaledTime; } }
		public static int frameCount { get; internal set; }

		public static float timeScale
		{
			get { return scale; }
			set { scale = value < 0f ? 0f : value; }
		}
	}
}
