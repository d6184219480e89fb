// Stand-in for Unity's Collider2D: shape state only; there are no collisions.
namespace UnityEngine
{
	public class Collider2D : Behaviour
	{
		public bool isTrigger { get; set; }
		public Vector2 offset { get; set; }
	}
}
