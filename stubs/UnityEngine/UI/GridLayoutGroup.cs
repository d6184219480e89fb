// Stand-in for Unity's UI GridLayoutGroup: the spacing of a grid (children are not laid out here).
namespace UnityEngine.UI
{
	public class GridLayoutGroup : LayoutGroup
	{
		private Vector2 m_Spacing = Vector2.zero;

		protected GridLayoutGroup()
		{
		}

		public Vector2 spacing
		{
			get { return m_Spacing; }
			set { m_Spacing = value; }
		}
	}
}
