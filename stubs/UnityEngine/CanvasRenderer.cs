// Stand-in for Unity's CanvasRenderer: holds the alpha a UI element is drawn with, separate from its colour.
namespace UnityEngine
{
	public sealed class CanvasRenderer : Component
	{
		private float alpha = 1f;
		private Color color = Color.white;

		public void SetAlpha(float alpha) { this.alpha = alpha; }
		public float GetAlpha() { return alpha; }
		public void SetColor(Color color) { this.color = color; }
		public Color GetColor() { return color; }
	}
}
