// Stand-in for Unity's UI Image: the sprite it shows and its fill (nothing is drawn); SetNativeSize sizes the rect to the sprite.
namespace UnityEngine.UI
{
	public class Image : MaskableGraphic
	{
		private Sprite m_Sprite;
		private float m_FillAmount = 1f;

		public Sprite sprite
		{
			get { return m_Sprite; }
			set { m_Sprite = value; }
		}

		public float fillAmount
		{
			get { return m_FillAmount; }
			set { m_FillAmount = Mathf.Clamp01(value); }
		}

		public override void SetNativeSize()
		{
			if (m_Sprite == null)
			{
				return;
			}
			var rect = m_Sprite.rect;
			rectTransform.sizeDelta = new Vector2(rect.width, rect.height);
		}
	}
}
