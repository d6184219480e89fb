// Stand-in for Unity's PointerEventData (UnityEngine.EventSystems): where a touch is, where it began, and how far it moved since the last event.
namespace UnityEngine.EventSystems
{
	public class PointerEventData : BaseEventData
	{
		public Vector2 position { get; set; }
		public Vector2 pressPosition { get; set; }
		public Vector2 delta { get; set; }
	}
}
