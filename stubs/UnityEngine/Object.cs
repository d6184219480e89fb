// Stand-in for Unity's Object: a destroyed object compares equal to null; Destroy, Instantiate, FindObjectOfType.
using System;

namespace UnityEngine
{
	public class Object
	{
		private string objectName = "";
		internal bool destroyed;
		internal bool destroyQueued;

		public string name
		{
			get { var c = this as Component; return c != null ? c.gameObject.name : objectName; }
			set { var c = this as Component; if (c != null) c.gameObject.name = value; else objectName = value; }
		}

		private static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }

		public override bool Equals(object other)
		{
			if (other != null && !(other is Object)) return false;
			return this == (Object)other;
		}
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public static void Destroy(Object obj) { EngineLoop.QueueDestroy(obj); }

		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
		public static Object Instantiate(Object original)
		{
			if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			return EngineLoop.Clone(original);
		}

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object FindObjectOfType(Type type)
		{
			foreach (var go in EngineLoop.LiveObjects())
				if (go.activeInHierarchy)
					foreach (var c in go.components)
						if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}

		public static void DontDestroyOnLoad(Object target)
		{
			var c = target as Component;
			var go = c != null ? c.gameObject : target as GameObject;
			// Marks the root of a child here; Unity warns that this only works for root objects.
			if (go != null) go.transform.root.gameObject.dontDestroyOnLoad = true;
		}
	}
}
