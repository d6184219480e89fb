// Stand-in for Unity's UI SpriteState: the sprites a Selectable swaps to in its states (kept, not drawn).
namespace UnityEngine.UI
{
	public struct SpriteState
	{
		public Sprite highlightedSprite { get; set; }
		public Sprite pressedSprite { get; set; }
		public Sprite disabledSprite { get; set; }
	}
}
