// Stand-in for Unity's BoxCollider2D: a box size; there are no collisions.
namespace UnityEngine
{
	public sealed class BoxCollider2D : Collider2D
	{
		public Vector2 size { get; set; } = Vector2.one;
	}
}
