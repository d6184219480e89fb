// Stand-in for MiniJSON (MiniJSON.Json), over System.Text.Json: objects Dictionary<string,object>, arrays List<object>, whole numbers long, others double.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace MiniJSON
{
	public static class Json
	{
		// Returns null for null or malformed text, as MiniJSON does.
		public static object Deserialize(string json)
		{
			if (json == null) return null;
			try {
				using (var doc = JsonDocument.Parse(json)) return toObject(doc.RootElement);
			} catch (JsonException) {
				return null;
			}
		}

		static object toObject(JsonElement e)
		{
			switch (e.ValueKind) {
			case JsonValueKind.Object:
				var dict = new Dictionary<string, object>();
				foreach (var p in e.EnumerateObject()) dict[p.Name] = toObject(p.Value);
				return dict;
			case JsonValueKind.Array:
				var list = new List<object>();
				foreach (var item in e.EnumerateArray()) list.Add(toObject(item));
				return list;
			case JsonValueKind.String: return e.GetString();
			case JsonValueKind.True: return true;
			case JsonValueKind.False: return false;
			case JsonValueKind.Number:
				long l;
				if (e.GetRawText().IndexOfAny(new[] { '.', 'e', 'E' }) < 0 && e.TryGetInt64(out l)) return l;
				return e.GetDouble();
			default: return null;
			}
		}

		public static string Serialize(object obj)
		{
			using (var stream = new MemoryStream()) {
				using (var writer = new Utf8JsonWriter(stream, new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping })) write(writer, obj);
				return Encoding.UTF8.GetString(stream.ToArray());
			}
		}

		static void write(Utf8JsonWriter w, object value)
		{
			if (value == null) w.WriteNullValue();
			else if (value is string) w.WriteStringValue((string)value);
			else if (value is bool) w.WriteBooleanValue((bool)value);
			else if (value is IDictionary) {
				w.WriteStartObject();
				foreach (DictionaryEntry entry in (IDictionary)value) {
					w.WritePropertyName(entry.Key.ToString());
					write(w, entry.Value);
				}
				w.WriteEndObject();
			} else if (value is IList) {
				w.WriteStartArray();
				foreach (var item in (IList)value) write(w, item);
				w.WriteEndArray();
			} else if (value is char) w.WriteStringValue(value.ToString());
			else if (value is float) w.WriteNumberValue((float)value);
			else if (value is ulong) w.WriteNumberValue((ulong)value);
			else if (value is int || value is uint || value is long || value is sbyte || value is byte || value is short || value is ushort)
				w.WriteNumberValue(Convert.ToInt64(value, CultureInfo.InvariantCulture));
			else if (value is double || value is decimal) w.WriteNumberValue(Convert.ToDouble(value, CultureInfo.InvariantCulture));
			else w.WriteStringValue(value.ToString());
		}
	}
}
