// Stand-in for Unity's UI LayoutGroup: the padding of a layout (children are not laid out here).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public abstract class LayoutGroup : UIBehaviour
	{
		private RectOffset m_Padding = new RectOffset();

		protected LayoutGroup()
		{
		}

		public RectOffset padding
		{
			get { return m_Padding; }
			set { m_Padding = value; }
		}
	}
}
