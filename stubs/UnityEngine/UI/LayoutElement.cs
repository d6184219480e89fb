// Stand-in for Unity's UI LayoutElement: the sizes a layout is asked to give an element (-1 when unset).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class LayoutElement : UIBehaviour
	{
		private float m_MinWidth = -1f;
		private float m_MinHeight = -1f;
		private float m_PreferredWidth = -1f;

		protected LayoutElement()
		{
		}

		public virtual float minWidth
		{
			get { return m_MinWidth; }
			set { m_MinWidth = value; }
		}

		public virtual float minHeight
		{
			get { return m_MinHeight; }
			set { m_MinHeight = value; }
		}

		public virtual float preferredWidth
		{
			get { return m_PreferredWidth; }
			set { m_PreferredWidth = value; }
		}
	}
}
