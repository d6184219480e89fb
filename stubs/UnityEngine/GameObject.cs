// Stand-in for Unity's GameObject: components, activation through parents, lookups, Find among active objects.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal Transform transformValue;
		internal bool activeSelfValue = true;
		internal bool dontDestroyOnLoad;
		internal bool asset;          // a loaded asset (prefab): not in the scene until instantiated
		internal string placeholderFor; // the "Class.field" a blank was made for
		internal bool blank;          // made for an absent scene or prefab part: answers for the children and components asked of it

		public GameObject(string name) : this(name, false) { }
		public GameObject(string name, params Type[] components) : this(name, false)
		{
			foreach (var t in components) AddComponent(t);
		}

		internal GameObject(string name, bool asAsset)
		{
			this.name = name;
			asset = asAsset;
			Attach(new Transform());
			if (!asset) EngineLoop.Register(this);
		}

		public Transform transform { get { return transformValue; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeSelfValue; } }
		public bool activeInHierarchy
		{
			get
			{
				if (asset || destroyed || !activeSelfValue) return false;
				var p = transformValue.parentValue;
				return p == null || p.gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value)
		{
			if (activeSelfValue == value) return;
			EngineLoop.ChangeHierarchy(transformValue, () => activeSelfValue = value);
		}

		internal void Attach(Component c)
		{
			c.owner = this;
			var t = c as Transform;
			if (t != null) transformValue = t;
			components.Add(c);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (var need in new[] { r.m_Type0, r.m_Type1, r.m_Type2 })
					if (need != null && need != type && GetComponent(need) == null) AddComponent(need);
			if (type == typeof(RectTransform) || type == typeof(Transform))
			{
				if (type == typeof(Transform) || transformValue is RectTransform) return transformValue;
				var rt = new RectTransform();
				rt.owner = this;
				rt.CopyFrom(transformValue);
				components[components.IndexOf(transformValue)] = rt;
				transformValue = rt;
				return rt;
			}
			if (type.IsAbstract) { Debug.LogError("Cannot add component of abstract type " + type.Name); return null; }
			var c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			if (activeInHierarchy) EngineLoop.Activate(c);
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			foreach (var c in components)
				if (type.IsInstanceOfType(c)) return c;
			// A blank adds and returns any missing concrete component here, where Unity gives
			// null.
			return blank && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract ? AddComponent(type) : null;
		}

		public T[] GetComponents<T>()
		{
			var list = new List<T>();
			foreach (var c in components)
				if (c is T) list.Add((T)(object)c);
			return list.ToArray();
		}

		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
		public T GetComponentInChildren<T>(bool includeInactive)
		{
			var all = GetComponentsInChildren<T>(includeInactive);
			return all.Length > 0 ? all[0] : blank ? GetComponent<T>() : default(T);
		}

		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			var list = new List<T>();
			Collect(transformValue, includeInactive, list);
			return list.ToArray();
		}

		private static void Collect<T>(Transform t, bool includeInactive, List<T> list)
		{
			if (!includeInactive && !t.gameObject.activeInHierarchy) return;
			foreach (var c in t.gameObject.components)
				if (c is T) list.Add((T)(object)c);
			foreach (var child in t.children) Collect(child, includeInactive, list);
		}

		public T GetComponentInParent<T>()
		{
			for (var t = transformValue; t != null; t = t.parentValue)
				if (t.gameObject.activeInHierarchy)
					foreach (var c in t.gameObject.components)
						if (c is T) return (T)(object)c;
			return blank && activeInHierarchy ? GetComponent<T>() : default(T);
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null); }
		public void SendMessage(string methodName, object value)
		{
			bool found = false;
			foreach (var c in components.ToArray())
			{
				var mb = c as MonoBehaviour;
				if (mb != null && mb.Send(methodName, value)) found = true;
			}
			if (!found) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		// Active objects by name, or by path ("Parent/Child"; a leading '/' anchors at a root).
		public static GameObject Find(string name)
		{
			bool rooted = name.StartsWith("/");
			var parts = name.Trim('/').Split('/');
			foreach (var go in EngineLoop.LiveObjects())
			{
				if (!go.activeInHierarchy) continue;
				var t = go.transformValue;
				int i = parts.Length - 1;
				while (i >= 0 && t != null && t.gameObject.name == parts[i]) { t = t.parentValue; i--; }
				if (i < 0 && (!rooted || t == null)) return go;
			}
			return null;
		}
	}
}
