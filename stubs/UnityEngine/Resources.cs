// Stand-in for Unity's Resources: reads EngineLoop.ResourcesPath (text as TextAsset, png/jpg as Texture2D or Sprite); an absent texture, sprite or prefab is a blank placeholder.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public class Resources
	{
		private static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>();
		private static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
		private static readonly string[] imageExtensions = { ".png", ".jpg", ".jpeg" };

		internal static void Register(string path, Object asset) { lock (cache) registered[path] = asset; }
		internal static void Clear() { lock (cache) { registered.Clear(); cache.Clear(); } }

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

		public static Object Load(string path, Type systemTypeInstance)
		{
			lock (cache)
			{
				string key = systemTypeInstance.FullName + "|" + path;
				Object found;
				if (cache.TryGetValue(key, out found) && found) return found;
				if (registered.TryGetValue(path, out found) && found)
				{
					var go = found as GameObject;
					if (go != null && typeof(Component).IsAssignableFrom(systemTypeInstance)) return go.GetComponent(systemTypeInstance);
					return systemTypeInstance.IsInstanceOfType(found) ? found : null;
				}
				string file = FindFile(path);
				found = file != null ? FromFile(file, systemTypeInstance) : null;
				if (found == null)
				{
					found = Placeholder(Path.GetFileName(path), systemTypeInstance);
					var content = EngineLoop.Consult(path) as Action<GameObject>;
					var prefab = found is Component ? ((Component)found).gameObject : found as GameObject;
					if (content != null && prefab != null) EngineLoop.Wire(() => content(prefab));
				}
				if (found != null) cache[key] = found;
				return found;
			}
		}

		public static ResourceRequest LoadAsync<T>(string path) where T : Object { return LoadAsync(path, typeof(T)); }
		public static ResourceRequest LoadAsync(string path, Type type)
		{
			// Loads during this call; only done is deferred, where Unity loads in the background.
			var request = new ResourceRequest { loaded = Load(path, type) };
			EngineLoop.Later(() => request.done = true);
			return request;
		}

		public static T[] LoadAll<T>(string path) where T : Object { return Array.ConvertAll(LoadAll(path, typeof(T)), o => (T)o); }
		public static Object[] LoadAll(string path, Type systemTypeInstance)
		{
			var found = new List<Object>();
			var dir = Path.Combine(EngineLoop.ResourcesPath, path);
			if (Directory.Exists(dir))
			{
				var files = Directory.GetFiles(dir, "*", SearchOption.AllDirectories);
				Array.Sort(files, StringComparer.Ordinal);
				foreach (var f in files)
				{
					if (f.EndsWith(".meta", StringComparison.OrdinalIgnoreCase)) continue;
					var o = FromFile(f, systemTypeInstance);
					if (o != null) found.Add(o);
				}
			}
			// Unity returns an empty array here; this stub gives one blank placeholder instead.
			if (found.Count == 0)
			{
				var blank = Placeholder(Path.GetFileName(path.TrimEnd('/')), systemTypeInstance);
				if (blank != null) found.Add(blank);
			}
			return found.ToArray();
		}

		/// <summary>
		/// Frees nothing here, unlike Unity.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets()
		{
			var op = new AsyncOperation();
			EngineLoop.Later(() => op.done = true);
			return op;
		}

		private static string FindFile(string path)
		{
			var full = Path.Combine(EngineLoop.ResourcesPath, path);
			var dir = Path.GetDirectoryName(full);
			if (!Directory.Exists(dir)) return null;
			// Takes the first same-named file whatever its type; Unity picks one of the asked
			// type.
			foreach (var f in Directory.GetFiles(dir, Path.GetFileName(full) + ".*"))
				if (!f.EndsWith(".meta", StringComparison.OrdinalIgnoreCase)) return f;
			return null;
		}

		private static Object FromFile(string file, Type type)
		{
			string name = Path.GetFileNameWithoutExtension(file);
			bool image = Array.IndexOf(imageExtensions, Path.GetExtension(file).ToLowerInvariant()) >= 0;
			Object result = null;
			if (image && (type == typeof(Sprite) || type.IsAssignableFrom(typeof(Texture2D))))
			{
				var tex = new Texture2D(2, 2);
				if (!tex.LoadImage(File.ReadAllBytes(file))) return null;
				tex.name = name;
				result = type == typeof(Sprite) ? MakeSprite(tex) : (Object)tex;
			}
			else if (!image && type.IsAssignableFrom(typeof(TextAsset)))
				result = new TextAsset(File.ReadAllBytes(file));
			if (result != null) result.name = name;
			return result;
		}

		private static Sprite MakeSprite(Texture2D tex)
		{
			return Sprite.Create(tex, new Rect(0f, 0f, tex.width, tex.height), new Vector2(0.5f, 0.5f));
		}

		internal static Object Placeholder(string name, Type type)
		{
			Object result = null;
			if (type == typeof(Sprite)) result = MakeSprite(new Texture2D(2, 2));
			else if (type == typeof(Texture2D) || type == typeof(Texture)) result = new Texture2D(2, 2);
			else if (type == typeof(GameObject) || (typeof(Component).IsAssignableFrom(type) && !type.IsAbstract))
			{
				var go = new GameObject(name, true);
				go.blank = true;
				go.AddComponent(typeof(RectTransform));
				result = type == typeof(GameObject) ? (Object)go : go.AddComponent(type);
			}
			if (result != null) result.name = name;
			return result;
		}
	}
}
