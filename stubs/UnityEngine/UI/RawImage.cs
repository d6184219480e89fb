// Stand-in for Unity's UI RawImage: the texture it shows (nothing is drawn); SetNativeSize sizes the rect to the texture.
namespace UnityEngine.UI
{
	public class RawImage : MaskableGraphic
	{
		private Texture m_Texture;

		public Texture texture
		{
			get { return m_Texture; }
			set { m_Texture = value; }
		}

		public override void SetNativeSize()
		{
			if (m_Texture == null)
			{
				return;
			}
			rectTransform.sizeDelta = new Vector2(m_Texture.width, m_Texture.height);
		}
	}
}
