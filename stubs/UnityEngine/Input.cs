// Stand-in for Unity's Input: state a host feeds through EngineLoop (MouseButtonDown, KeyDown, SetTouches...);
// what is fed shows from the next frame on, "Down"/"Up" for that one frame. Touches also drive mouse button 0,
// as on a device.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Input
	{
		private static readonly object gate = new object();
		private static readonly bool[] held = new bool[3], down = new bool[3], up = new bool[3];
		private static readonly bool[] pendingDown = new bool[3], pendingUp = new bool[3];
		private static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();
		private static readonly HashSet<KeyCode> pendingKeysDown = new HashSet<KeyCode>(), pendingKeysUp = new HashSet<KeyCode>();
		private static Touch[] current = new Touch[0];
		private static Touch[] pendingTouches;
		private static Vector3 mouse;

		/// <summary>
		/// Only stored: turning it off still reports every fed touch, where Unity reports just one.
		/// </summary>
		public static bool multiTouchEnabled { get; set; } = true;
		public static Vector3 mousePosition { get { return mouse; } }
		public static Touch[] touches { get { return (Touch[])current.Clone(); } }
		public static int touchCount { get { return current.Length; } }
		public static Touch GetTouch(int index) { return current[index]; }

		public static bool GetMouseButton(int button) { return held[button]; }
		public static bool GetMouseButtonDown(int button) { return down[button]; }
		public static bool GetMouseButtonUp(int button) { return up[button]; }
		public static bool GetKey(KeyCode key) { return keysHeld.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }

		internal static void FeedMouse(Vector2 position, int button, bool press)
		{
			lock (gate)
			{
				Hook();
				mouse = position;
				if (press) pendingDown[button] = true; else pendingUp[button] = true;
			}
		}

		internal static void FeedMouseMove(Vector2 position) { lock (gate) mouse = position; }

		internal static void FeedKey(KeyCode key, bool press)
		{
			lock (gate)
			{
				Hook();
				if (press) pendingKeysDown.Add(key); else pendingKeysUp.Add(key);
			}
		}

		internal static void FeedTouches(Touch[] list)
		{
			lock (gate)
			{
				Hook();
				pendingTouches = list;
				if (list.Length == 0) return;
				mouse = list[0].position;
				if (list[0].phase == TouchPhase.Began) pendingDown[0] = true;
				if (list[0].phase == TouchPhase.Ended || list[0].phase == TouchPhase.Canceled) pendingUp[0] = true;
			}
		}

		internal static void Clear()
		{
			lock (gate)
			{
				for (int b = 0; b < 3; b++) held[b] = down[b] = up[b] = pendingDown[b] = pendingUp[b] = false;
				keysHeld.Clear(); keysDown.Clear(); keysUp.Clear(); pendingKeysDown.Clear(); pendingKeysUp.Clear();
				current = new Touch[0];
				pendingTouches = null;
			}
		}

		private static void Hook()
		{
			EngineLoop.Frame -= NextFrame;
			EngineLoop.Frame += NextFrame;
		}

		private static void NextFrame()
		{
			lock (gate)
			{
				for (int b = 0; b < 3; b++)
				{
					down[b] = pendingDown[b];
					up[b] = pendingUp[b];
					if (down[b]) held[b] = true;
					if (up[b]) held[b] = false;
					pendingDown[b] = pendingUp[b] = false;
				}
				keysDown.Clear(); keysUp.Clear();
				foreach (var k in pendingKeysDown) { keysDown.Add(k); keysHeld.Add(k); }
				foreach (var k in pendingKeysUp) { keysUp.Add(k); keysHeld.Remove(k); }
				pendingKeysDown.Clear(); pendingKeysUp.Clear();

				if (pendingTouches != null)
				{
					current = pendingTouches;
					pendingTouches = null;
				}
				else
				{
					var next = new List<Touch>();
					foreach (var t in current)
					{
						if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) continue;
						var s = t;
						s.phase = TouchPhase.Stationary;
						s.deltaPosition = Vector2.zero;
						next.Add(s);
					}
					current = next.ToArray();
				}
			}
		}
	}
}
