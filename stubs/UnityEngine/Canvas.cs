// Stand-in for Unity's Canvas: rendering state only (nothing is drawn).
namespace UnityEngine
{
	public sealed class Canvas : Behaviour
	{
		public int sortingOrder { get; set; }
		public bool overrideSorting { get; set; }
	}
}
