// Stand-in for Unity's ResourceRequest: Resources.LoadAsync's result, done on the next frame.
namespace UnityEngine
{
	public class ResourceRequest : AsyncOperation
	{
		internal Object loaded;

		public Object asset { get { return loaded; } }
	}
}
