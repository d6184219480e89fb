// Stand-in for Unity's UI Scrollbar: its value from 0 to 1 and the handle's rect (nothing is drawn).
namespace UnityEngine.UI
{
	public class Scrollbar : Selectable
	{
		private float m_Value;
		private RectTransform m_HandleRect;

		protected Scrollbar()
		{
		}

		public float value
		{
			get { return m_Value; }
			set { m_Value = Mathf.Clamp01(value); }
		}

		// Unset, a blank child "Handle" with an Image, as Unity's default scrollbar has.
		public RectTransform handleRect
		{
			get
			{
				if (m_HandleRect == null)
				{
					var handle = new GameObject("Handle");
					handle.transform.SetParent(transform, false);
					m_HandleRect = handle.AddComponent<Image>().rectTransform;
				}
				return m_HandleRect;
			}
			set { m_HandleRect = value; }
		}
	}
}
