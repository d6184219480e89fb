// Stand-in for Unity's UI Text: the string and its settings (nothing is drawn); preferredWidth is a plain estimate from the characters.
using System.Text.RegularExpressions;

namespace UnityEngine.UI
{
	public class Text : MaskableGraphic
	{
		private static readonly Regex richTextTag = new Regex("</?(b|i|size|color|material|quad)(=[^>]*)?>");

		private string m_Text = string.Empty;
		private int m_FontSize = 14;
		private TextAnchor m_Alignment = TextAnchor.UpperLeft;

		public virtual string text
		{
			get { return m_Text; }
			set { m_Text = value ?? string.Empty; }
		}

		public int fontSize
		{
			get { return m_FontSize; }
			set { m_FontSize = value; }
		}

		public TextAnchor alignment
		{
			get { return m_Alignment; }
			set { m_Alignment = value; }
		}

		// The widest line, counting half the font size for an ASCII character and the full size for any other, rich-text tags left out.
		public virtual float preferredWidth
		{
			get
			{
				var widest = 0f;
				foreach (var line in richTextTag.Replace(m_Text, string.Empty).Split('\n'))
				{
					var width = 0f;
					foreach (var c in line)
					{
						width += c < 0x80 ? m_FontSize * 0.5f : m_FontSize;
					}
					widest = Mathf.Max(widest, width);
				}
				return widest;
			}
		}
	}
}
