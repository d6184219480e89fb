// Stand-in for Unity's ICanvasRaycastFilter: a UI element that decides whether a pointer hits it.
namespace UnityEngine
{
	public interface ICanvasRaycastFilter
	{
		bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera);
	}
}
