// Stand-in for Unity's Rigidbody2D: each frame (EngineLoop.Frame) a body on an active object moves its transform
// by velocity * Time.deltaTime. No gravity, no collisions.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Rigidbody2D : Component
	{
		private static readonly List<Rigidbody2D> bodies = new List<Rigidbody2D>();

		public Vector2 velocity { get; set; }

		public Rigidbody2D()
		{
			lock (bodies)
			{
				bodies.Add(this);
				EngineLoop.Frame -= Move;
				EngineLoop.Frame += Move;
			}
		}

		private static void Move()
		{
			Rigidbody2D[] all;
			lock (bodies)
			{
				bodies.RemoveAll(b => b == null);
				all = bodies.ToArray();
			}
			float dt = Time.deltaTime;
			foreach (var body in all)
			{
				if (body.gameObject == null || !body.gameObject.activeInHierarchy) continue;
				if (body.velocity == Vector2.zero) continue;
				body.transform.position += (Vector3)(body.velocity * dt);
			}
		}
	}
}
