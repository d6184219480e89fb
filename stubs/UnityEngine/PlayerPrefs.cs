// Stand-in for Unity's PlayerPrefs: a string/int/float store kept in Application.persistentDataPath/PlayerPrefs.json,
// written on every change and on Save. It reloads when the persistent folder changes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public class PlayerPrefs
	{
		private static readonly object gate = new object();
		private static Dictionary<string, object> values;
		private static string loadedFrom;

		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { var v = Get(key) as string; return v ?? defaultValue; }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { var v = Get(key); return v is int ? (int)v : defaultValue; }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { var v = Get(key); return v is float ? (float)v : defaultValue; }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static bool HasKey(string key) { return Get(key) != null; }

		public static void DeleteKey(string key)
		{
			lock (gate)
			{
				if (Store().Remove(key)) Write();
			}
		}

		public static void DeleteAll()
		{
			lock (gate)
			{
				Store().Clear();
				Write();
			}
		}

		public static void Save() { lock (gate) { Store(); Write(); } }

		// Drops the cache so the next call reads the file again (EngineLoop.Reset).
		internal static void Reload() { lock (gate) { values = null; loadedFrom = null; } }

		private static object Get(string key)
		{
			lock (gate)
			{
				object v;
				return Store().TryGetValue(key, out v) ? v : null;
			}
		}

		private static void Set(string key, object value)
		{
			lock (gate)
			{
				Store()[key] = value;
				// Each change rewrites the file here; Unity keeps changes in memory until Save or
				// quit.
				Write();
			}
		}

		private static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		private static Dictionary<string, object> Store()
		{
			string path = FilePath;
			if (values != null && path == loadedFrom) return values;
			values = new Dictionary<string, object>();
			loadedFrom = path;
			if (File.Exists(path)) Parse(File.ReadAllText(path, Encoding.UTF8), values);
			return values;
		}

		private static void Write()
		{
			var sb = new StringBuilder("{");
			bool first = true;
			foreach (var kv in values)
			{
				sb.Append(first ? "\n  " : ",\n  ");
				first = false;
				Quote(sb, kv.Key);
				sb.Append(": ");
				if (kv.Value is string) Quote(sb, (string)kv.Value);
				else if (kv.Value is int) sb.Append(((int)kv.Value).ToString(CultureInfo.InvariantCulture));
				else
				{
					var f = ((float)kv.Value).ToString("R", CultureInfo.InvariantCulture);
					if (f.IndexOfAny(new[] { '.', 'E', 'N', 'I' }) < 0) f += ".0";
					sb.Append(f);
				}
			}
			sb.Append("\n}\n");
			Directory.CreateDirectory(Path.GetDirectoryName(loadedFrom));
			File.WriteAllText(loadedFrom, sb.ToString(), new UTF8Encoding(false));
		}

		private static void Quote(StringBuilder sb, string s)
		{
			sb.Append('"');
			foreach (char c in s)
			{
				if (c == '"' || c == '\\') sb.Append('\\').Append(c);
				else if (c < ' ') sb.Append("\\u").Append(((int)c).ToString("x4"));
				else sb.Append(c);
			}
			sb.Append('"');
		}

		// Reads the flat object Write makes: string values, integers (int) and numbers with a point (float).
		private static void Parse(string json, Dictionary<string, object> into)
		{
			int i = json.IndexOf('{') + 1;
			while (i > 0 && i < json.Length)
			{
				while (i < json.Length && (char.IsWhiteSpace(json[i]) || json[i] == ',')) i++;
				if (i >= json.Length || json[i] == '}') return;
				string key = ReadString(json, ref i);
				while (json[i] != ':') i++;
				i++;
				while (char.IsWhiteSpace(json[i])) i++;
				if (json[i] == '"')
				{
					into[key] = ReadString(json, ref i);
					continue;
				}
				int start = i;
				while (i < json.Length && json[i] != ',' && json[i] != '}' && !char.IsWhiteSpace(json[i])) i++;
				string number = json.Substring(start, i - start);
				int n;
				if (number.IndexOfAny(new[] { '.', 'E', 'e', 'N', 'I' }) < 0 && int.TryParse(number, NumberStyles.Integer, CultureInfo.InvariantCulture, out n))
					into[key] = n;
				else
					into[key] = float.Parse(number, NumberStyles.Float, CultureInfo.InvariantCulture);
			}
		}

		private static string ReadString(string json, ref int i)
		{
			var sb = new StringBuilder();
			i = json.IndexOf('"', i) + 1;
			while (json[i] != '"')
			{
				char c = json[i++];
				if (c != '\\') { sb.Append(c); continue; }
				c = json[i++];
				if (c == 'u') { sb.Append((char)Convert.ToInt32(json.Substring(i, 4), 16)); i += 4; }
				else if (c == 'n') sb.Append('\n');
				else if (c == 't') sb.Append('\t');
				else if (c == 'r') sb.Append('\r');
				else sb.Append(c);
			}
			i++;
			return sb.ToString();
		}
	}
}
