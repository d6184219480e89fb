// Stand-in for Unity's Random: a shared pseudo-random source (int Range excludes max, float Range includes it).
namespace UnityEngine
{
	public sealed class Random
	{
		private static System.Random source = new System.Random();
		private static readonly object gate = new object();

		public static void InitState(int seed) { lock (gate) source = new System.Random(seed); }

		public static float value { get { lock (gate) return (float)source.NextDouble(); } }

		public static int Range(int min, int max)
		{
			if (max <= min) return min;
			lock (gate) return source.Next(min, max);
		}

		public static float Range(float min, float max)
		{
			lock (gate) return min + (float)source.NextDouble() * (max - min);
		}
	}
}
