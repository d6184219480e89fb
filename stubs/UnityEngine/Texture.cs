// Stand-in for Unity's Texture: size and sampling state (nothing is drawn).
namespace UnityEngine
{
	public class Texture : Object
	{
		internal int texWidth;
		internal int texHeight;

		public virtual int width { get { return texWidth; } }
		public virtual int height { get { return texHeight; } }
		public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
		public TextureWrapMode wrapMode { get; set; } = TextureWrapMode.Repeat;
		public int anisoLevel { get; set; } = 1;
	}
}
