// Stand-in for Unity's Handheld: a movie is not played, only recorded in EngineLoop.Records.
namespace UnityEngine
{
	public class Handheld
	{
		public static bool PlayFullScreenMovie(string path)
		{
			EngineLoop.Record("PlayFullScreenMovie " + path);
			return true;
		}
	}
}
