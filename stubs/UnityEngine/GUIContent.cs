// Stand-in for Unity's GUIContent: a label's text.
namespace UnityEngine
{
	public class GUIContent
	{
		public static GUIContent none = new GUIContent("");

		public GUIContent() { text = ""; }
		public GUIContent(string text) { this.text = text; }

		public string text { get; set; }
		public string tooltip { get; set; }
	}
}
