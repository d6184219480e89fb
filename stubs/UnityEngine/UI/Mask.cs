// Stand-in for Unity's UI Mask: marks the area its children are clipped to (nothing is drawn).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public class Mask : UIBehaviour
	{
		protected Mask()
		{
		}
	}
}
