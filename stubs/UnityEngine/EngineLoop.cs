// Host side of the engine (no Unity name): the frame loop, life cycle messages, coroutines, deferred destroys, Instantiate, scenes and settings.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public static partial class EngineLoop
	{
		private static readonly List<GameObject> objects = new List<GameObject>();
		private static readonly List<Coroutine> routines = new List<Coroutine>();
		private static readonly List<Object> destroyQueue = new List<Object>();
		private static readonly List<Action> nextFrame = new List<Action>();
		private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		private static bool inEndOfFrame;
		private static string persistentDataPath, streamingAssetsPath, resourcesPath;

		// Raised once per frame, before Start and Update, for stand-in parts that tick.
		public static event Action Frame;

		// What Application.OpenURL / Quit / CaptureScreenshot were asked, in order.
		public static readonly List<string> Records = new List<string>();

		public static RuntimePlatform Platform { get; set; } = RuntimePlatform.Android;

		public static string PersistentDataPath
		{
			get { return Folder(ref persistentDataPath, "UNITY_PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), "unity-persistent-data")); }
			set { persistentDataPath = value; }
		}

		public static string StreamingAssetsPath
		{
			get { return Folder(ref streamingAssetsPath, "UNITY_STREAMING_ASSETS_PATH", Path.Combine(Path.GetTempPath(), "unity-streaming-assets")); }
			set { streamingAssetsPath = value; }
		}

		// The folder Resources.Load reads (Unity's Assets/Resources).
		public static string ResourcesPath
		{
			get { return Folder(ref resourcesPath, "UNITY_RESOURCES_PATH", Path.GetFullPath(Path.Combine("data", "Resources"))); }
			set { resourcesPath = value; }
		}

		private static string Folder(ref string field, string env, string fallback)
		{
			if (field != null) return field;
			var v = Environment.GetEnvironmentVariable(env);
			v = string.IsNullOrEmpty(v) ? fallback : v;
			try { Directory.CreateDirectory(v); } catch (IOException) { } catch (UnauthorizedAccessException) { }
			return field = v;
		}

		// The scene Application.LoadLevelAdditiveAsync(name) builds.
		public static void RegisterScene(string name, Action build) { scenes[name] = build; }

		// What Resources.Load(path) gives for that path (e.g. a prefab made in code).
		public static void RegisterAsset(string path, Object asset) { Resources.Register(path, asset); }

		public static void RunFrames(int n)
		{
			int rate = Application.targetFrameRate > 0 ? Application.targetFrameRate : 30;
			for (int i = 0; i < n; i++) Step(1f / rate);
		}

		public static void RunSeconds(float seconds)
		{
			int rate = Application.targetFrameRate > 0 ? Application.targetFrameRate : 30;
			RunFrames((int)Math.Ceiling(seconds * rate - 1e-4));
		}

		// One frame: clock, pending loads, Frame, Start, Update, coroutines, end-of-frame coroutines, destroys.
		public static void Step(float deltaTime)
		{
			Time.frameCount++;
			Time.unscaledDeltaTime = deltaTime;
			Time.deltaTime = deltaTime * Time.timeScale;
			Time.unscaledTime += deltaTime;
			Time.time += Time.deltaTime;

			var pending = nextFrame.ToArray();
			nextFrame.Clear();
			foreach (var a in pending) Guard(a);
			var frame = Frame;
			if (frame != null)
				foreach (Action a in frame.GetInvocationList()) Guard(a);

			var behaviours = new List<MonoBehaviour>();
			foreach (var go in LiveObjects())
				if (go.activeInHierarchy)
					foreach (var c in go.components.ToArray())
					{
						var mb = c as MonoBehaviour;
						if (mb != null) behaviours.Add(mb);
					}
			foreach (var mb in behaviours)
				if (mb.live && !mb.started) { mb.started = true; mb.Send("Start"); }
			foreach (var mb in behaviours)
				if (mb.live && mb.started) mb.Send("Update");

			ResumeRoutines(false);
			inEndOfFrame = true;
			ResumeRoutines(true);
			inEndOfFrame = false;
			ProcessDestroys();
		}

		private static void Guard(Action a)
		{
			try { a(); } catch (Exception e) { Debug.LogException(e); }
		}

		// Sends OnApplicationPause(paused) to every live behaviour, as the device does on leaving and returning.
		public static void ApplicationPause(bool paused)
		{
			foreach (var go in LiveObjects())
				foreach (var c in go.components.ToArray())
				{
					var mb = c as MonoBehaviour;
					if (mb != null && mb.awoken && go.activeInHierarchy) mb.Send("OnApplicationPause", paused);
				}
		}

		// For tests: every object destroyed at once, scenes, assets, records, clock and settings cleared.
		public static void Reset()
		{
			foreach (var go in LiveObjects())
				if (go.transform.parentValue == null) DestroyNow(go);
			objects.Clear();
			routines.Clear();
			destroyQueue.Clear();
			nextFrame.Clear();
			scenes.Clear();
			Records.Clear();
			Resources.Clear();
			Time.frameCount = 0;
			Time.time = Time.unscaledTime = Time.deltaTime = Time.unscaledDeltaTime = 0f;
			Time.timeScale = 1f;
			Application.targetFrameRate = 30;
			Platform = RuntimePlatform.Android;
			persistentDataPath = streamingAssetsPath = resourcesPath = null;
			PlayerPrefs.Reload();
			ResetServices();
			ResetUI();
		}

		// Hooks for the other parts of the stand-in to clear their own state in Reset.
		static partial void ResetServices();
		static partial void ResetUI();

		internal static void Record(string what)
		{
			lock (Records) Records.Add(what);
			Debug.Log("[Application] " + what);
		}

		internal static void Later(Action a) { nextFrame.Add(a); }

		internal static AsyncOperation LoadScene(string name)
		{
			var op = new AsyncOperation();
			Action build;
			if (!scenes.TryGetValue(name, out build))
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
				op.done = true;
				return op;
			}
			Later(() => { try { build(); } finally { op.done = true; } });
			return op;
		}

		// ---- objects and the life cycle ----

		internal static void Register(GameObject go) { objects.Add(go); }

		public static GameObject[] LiveObjects()
		{
			return objects.FindAll(g => !g.destroyed).ToArray();
		}

		private static void Subtree(Transform t, List<GameObject> into)
		{
			into.Add(t.gameObject);
			foreach (var c in t.children) Subtree(c, into);
		}

		// Runs a change of activity or parent, then sends Awake/OnEnable/OnDisable to what it switched on or off.
		internal static void ChangeHierarchy(Transform t, Action change)
		{
			var list = new List<GameObject>();
			Subtree(t, list);
			var before = list.ConvertAll(g => g.activeInHierarchy);
			change();
			for (int i = 0; i < list.Count; i++)
				if (before[i] && !list[i].activeInHierarchy) Deactivate(list[i]);
			for (int i = 0; i < list.Count; i++)
				if (!before[i] && list[i].activeInHierarchy)
					foreach (var c in list[i].components.ToArray())
						if (list[i].activeInHierarchy) Activate(c);
		}

		private static void Deactivate(GameObject go)
		{
			foreach (var c in go.components.ToArray())
			{
				var mb = c as MonoBehaviour;
				if (mb == null) continue;
				Refresh(mb);
				StopRoutines(mb, r => true);
			}
		}

		// A component on an active object: Awake once (after its placeholders), then OnEnable if enabled.
		internal static void Activate(Component c)
		{
			var mb = c as MonoBehaviour;
			if (mb == null || mb.destroyed) return;
			if (!mb.awoken)
			{
				mb.awoken = true;
				FillPlaceholders(mb);
				for (var t = mb.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
				{
					var wiring = Consult(t.Name) as Action<Component>;
					if (wiring != null) Wire(() => wiring(mb));
				}
				Unwired(() => mb.Send("Awake"));
			}
			Unwired(() => Refresh(mb));
		}

		// Sends OnEnable or OnDisable when a behaviour's live state (awake, enabled, active, not destroyed) changed.
		internal static void Refresh(MonoBehaviour mb)
		{
			bool live = mb.awoken && mb.enabled && !mb.destroyed && mb.owner != null && mb.owner.activeInHierarchy;
			if (live == mb.live) return;
			mb.live = live;
			mb.Send(live ? "OnEnable" : "OnDisable");
		}

		// The host's table of what the absent scene and prefab files hold: asked "Class.field" for a blank field (a Type,
		// the field's concrete class; an int, an array's or list's length), "Class" before a component of it wakes, and a
		// resource path for a blank prefab (an Action<Component> or Action<GameObject>: the rest of its content).
		public static Func<string, object> Table;

		// True while the table's content is made: the listeners added then are the scene file's (persistent) ones.
		internal static bool Wiring;

		internal static void Wire(Action make)
		{
			bool outer = Wiring;
			Wiring = true;
			try { make(); }
			finally { Wiring = outer; }
		}

		private static void Unwired(Action run)
		{
			bool outer = Wiring;
			Wiring = false;
			try { run(); }
			finally { Wiring = outer; }
		}

		internal static object Consult(string key)
		{
			var table = Table;
			return table == null ? null : table(key);
		}

		// Scenes and prefabs are not here: a null serialized field of a GameObject or component type gets a blank
		// child object named after the field (with that component), a Sprite or Texture a blank, a null array or list
		// an empty one (or the table's length of blanks), a null string an empty one, a null [Serializable] class (a
		// UnityEvent) a new one. Engine types take part only with [SerializeField]; at any depth, but no blank object is made
		// for a field below one made for the same field (a cycle). The host's table calls it for a part that stays inactive
		// while the code reads its fields.
		public static void FillPlaceholders(MonoBehaviour mb)
		{
			var owner = mb.owner;
			for (var t = mb.GetType(); t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
			{
				bool engine = t.Assembly == typeof(Object).Assembly;
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsNotSerialized) continue;
					if (!f.IsDefined(typeof(SerializeField), false) && (engine || !f.IsPublic)) continue;
					if (f.GetValue(mb) != null) continue;
					var ft = f.FieldType;
					var entry = engine ? null : Consult(t.Name + "." + f.Name);
					if (ft == typeof(string)) f.SetValue(mb, "");
					else if (ft.IsArray || (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)))
					{
						var element = ft.IsArray ? ft.GetElementType() : ft.GetGenericArguments()[0];
						var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(element));
						for (int i = 0; i < (entry is int ? (int)entry : 0); i++) list.Add(Blank(owner, f.Name + i, element, Consult(t.Name + "." + f.Name + "[]"), t.Name + "." + f.Name));
						if (ft.IsArray)
						{
							var array = Array.CreateInstance(element, list.Count);
							list.CopyTo(array, 0);
							f.SetValue(mb, array);
						}
						else f.SetValue(mb, list);
					}
					else f.SetValue(mb, Blank(owner, f.Name, ft, entry, t.Name + "." + f.Name));
				}
			}
		}

		// A blank value of a type: a child object named so (with the component, of the table's class where given, and
		// the table's content made before it wakes), a blank Sprite or Texture, a new [Serializable] class, or the type's default.
		private static object Blank(GameObject owner, string name, Type type, object entry, string field)
		{
			var concrete = entry as Type ?? type;
			if (type == typeof(Sprite) || type == typeof(Texture) || type == typeof(Texture2D)) return Resources.Placeholder(name, type);
			if (type == typeof(GameObject) || (typeof(Component).IsAssignableFrom(concrete) && !concrete.IsAbstract))
			{
				for (var t = owner.transform; t != null; t = t.parentValue)
					if (t.gameObject.placeholderFor == field) return null;
				var go = new GameObject(name);
				go.blank = true;
				go.activeSelfValue = false;
				go.placeholderFor = field;
				go.AddComponent(typeof(RectTransform));
				go.transform.SetParent(owner.transform, false);
				var part = type == typeof(GameObject) ? (object)go : go.AddComponent(concrete);
				var content = entry as Action<Component>;
				if (content != null) Wire(() => content(part as Component ?? go.transform));
				go.SetActive(true);
				return part;
			}
			if (type.IsClass && !type.IsAbstract && type.IsSerializable && !typeof(Object).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null) return Activator.CreateInstance(type);
			return type.IsValueType ? Activator.CreateInstance(type) : null;
		}

		// ---- destroy ----

		internal static void QueueDestroy(Object obj)
		{
			if (ReferenceEquals(obj, null) || obj.destroyed || obj.destroyQueued) return;
			if (obj is Transform) { Debug.LogError("Destroying the transform component is not allowed."); return; }
			obj.destroyQueued = true;
			destroyQueue.Add(obj);
		}

		private static void ProcessDestroys()
		{
			for (int round = 0; round < 10 && destroyQueue.Count > 0; round++)
			{
				var batch = destroyQueue.ToArray();
				destroyQueue.Clear();
				foreach (var o in batch) DestroyNow(o);
			}
		}

		private static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			var go = obj as GameObject;
			var comp = obj as Component;
			if (go != null)
			{
				var list = new List<GameObject>();
				Subtree(go.transform, list);
				foreach (var g in list)
					foreach (var c in g.components.ToArray()) EndComponent(c);
				foreach (var g in list)
				{
					g.destroyed = true;
					foreach (var c in g.components) c.destroyed = true;
				}
				var p = go.transform.parentValue;
				if (p != null) p.children.Remove(go.transform);
				go.transform.parentValue = null;
				objects.RemoveAll(g => g.destroyed);
			}
			else if (comp != null)
			{
				EndComponent(comp);
				comp.destroyed = true;
				comp.owner.components.Remove(comp);
			}
			else obj.destroyed = true;
		}

		private static void EndComponent(Component c)
		{
			var mb = c as MonoBehaviour;
			if (mb == null) return;
			StopRoutines(mb, r => true);
			if (mb.live) { mb.live = false; mb.Send("OnDisable"); }
			if (mb.awoken) mb.Send("OnDestroy");
			StopRoutines(mb, r => true);
		}

		// ---- coroutines ----

		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine)
		{
			var co = new Coroutine { owner = owner, routine = routine };
			routines.Add(co);
			Advance(co);
			return co;
		}

		internal static void StopRoutines(MonoBehaviour owner, Predicate<Coroutine> which)
		{
			foreach (var co in routines)
				if (ReferenceEquals(co.owner, owner) && !co.done && which(co)) co.done = true;
		}

		private static void Advance(Coroutine co)
		{
			bool more;
			try { more = co.routine.MoveNext(); }
			catch (Exception e) { Debug.LogException(e); more = false; }
			if (!more)
			{
				co.done = true;
				// A coroutine waiting for this one goes on at once, in the same frame.
				foreach (var waiting in routines.ToArray())
					if (ReferenceEquals(waiting.waitFor, co) && !waiting.done) Advance(waiting);
				return;
			}
			if (co.done) return;
			object y = co.routine.Current;
			co.waitFrame = Time.frameCount;
			co.waitAtEnd = inEndOfFrame;
			var seconds = y as WaitForSeconds;
			if (seconds != null) co.waitUntil = Time.time + seconds.seconds;
			var nested = y as IEnumerator;
			if (nested != null && !(y is CustomYieldInstruction)) y = StartRoutine(co.owner, nested);
			co.waitFor = y;
		}

		private static bool Ready(Coroutine co, bool endOfFrame)
		{
			object y = co.waitFor;
			if (y is WaitForEndOfFrame) return endOfFrame && (Time.frameCount > co.waitFrame || !co.waitAtEnd);
			if (endOfFrame || Time.frameCount <= co.waitFrame) return false;
			if (y is WaitForSeconds) return Time.time >= co.waitUntil;
			var inner = y as Coroutine;
			if (inner != null) return inner.done;
			var op = y as AsyncOperation;
			if (op != null) return op.isDone;
			var custom = y as CustomYieldInstruction;
			if (custom != null) return !custom.keepWaiting;
			return true;
		}

		private static void ResumeRoutines(bool endOfFrame)
		{
			foreach (var co in routines.ToArray())
			{
				if (co.done) continue;
				if (co.owner.destroyed || !co.owner.owner.activeInHierarchy) { co.done = true; continue; }
				if (Ready(co, endOfFrame)) Advance(co);
			}
			routines.RemoveAll(c => c.done);
		}

		// ---- Instantiate ----

		private sealed class SameReference : IEqualityComparer<object>
		{
			public new bool Equals(object a, object b) { return ReferenceEquals(a, b); }
			public int GetHashCode(object o) { return RuntimeHelpers.GetHashCode(o); }
		}

		private static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

		// A deep copy of the original's hierarchy, references inside it re-pointed to the copies; named "<name>(Clone)".
		internal static Object Clone(Object original)
		{
			var map = new Dictionary<object, object>(new SameReference());
			var comp = original as Component;
			var go = comp != null ? comp.gameObject : original as GameObject;
			if (go == null)
			{
				var copy = (Object)CopyValue(original, map, true);
				copy.destroyQueued = false;
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var root = CopyTree(go.transform, null, map);
			root.name = go.name + "(Clone)";
			root.transform.position = go.transform.position;
			root.transform.rotation = go.transform.rotation;
			foreach (var pair in new List<KeyValuePair<object, object>>(map))
			{
				var from = pair.Key as Component;
				if (from != null && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
			}
			root.SetActive(go.activeSelf);
			return comp != null ? (Object)map[comp] : root;
		}

		private static GameObject CopyTree(Transform t, Transform parentCopy, Dictionary<object, object> map)
		{
			var src = t.gameObject;
			var g = new GameObject(src.name, false);
			g.activeSelfValue = parentCopy != null && src.activeSelfValue;
			g.placeholderFor = src.placeholderFor;
			g.blank = src.blank;
			if (t is RectTransform) g.AddComponent(typeof(RectTransform));
			if (parentCopy != null)
			{
				g.transformValue.parentValue = parentCopy;
				parentCopy.children.Add(g.transformValue);
			}
			g.transformValue.CopyFrom(t);
			map[src] = g;
			map[t] = g.transformValue;
			foreach (var c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				var copy = (Component)Activator.CreateInstance(c.GetType(), true);
				g.Attach(copy);
				var b = c as Behaviour;
				if (b != null) ((Behaviour)copy).enabled = b.enabled;
				map[c] = copy;
			}
			foreach (var child in t.children)
				if (!child.gameObject.destroyed) CopyTree(child, g.transformValue, map);
			return g;
		}

		// Engine types copy all their state; the game's own types copy their serialized fields, as Unity does.
		private static void CopyFields(object from, object to, Dictionary<object, object> map)
		{
			for (var t = from.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
			{
				bool engine = t.Assembly == typeof(Object).Assembly;
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsNotSerialized || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					if (!engine && !f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
					f.SetValue(to, CopyValue(f.GetValue(from), map, false));
				}
			}
		}

		private static object CopyValue(object v, Dictionary<object, object> map, bool cloneObject)
		{
			if (v == null) return null;
			object done;
			if (map.TryGetValue(v, out done)) return done;
			var type = v.GetType();
			if (v is string || type.IsValueType || v is Delegate || (v is Object && !cloneObject)) return v;
			var array = v as Array;
			if (array != null)
			{
				var copy = Array.CreateInstance(type.GetElementType(), array.Length);
				map[v] = copy;
				for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map, false), i);
				return copy;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				var list = (IList)Activator.CreateInstance(type);
				map[v] = list;
				foreach (var item in (IList)v) list.Add(CopyValue(item, map, false));
				return list;
			}
			var ev = v as Events.UnityEventBase;
			if (ev != null) return map[v] = ev.Copy(map);
			var ns = type.Namespace ?? "";
			if (!cloneObject && !(type.IsSerializable && ns != "System" && !ns.StartsWith("System."))) return v;
			var clone = memberwiseClone.Invoke(v, null);
			map[v] = clone;
			for (var t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsNotSerialized) f.SetValue(clone, CopyValue(f.GetValue(v), map, false));
			return clone;
		}
	}
}
