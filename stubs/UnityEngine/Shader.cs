// Stand-in for Unity's Shader: a name only (nothing is drawn).
namespace UnityEngine
{
	public sealed class Shader : Object
	{
		private Shader() { }

		public static Shader Find(string name)
		{
			return new Shader { name = name };
		}
	}
}
