// Stand-in for the Boomlagoon JSON library: a small JSON tree (objects, arrays, values) that the
// game reads its server replies and saved records with. Parsing and writing go through
// System.Text.Json; the tree keeps the key order it was built or parsed in.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Json;

namespace Boomlagoon.JSON
{
	public enum JSONValueType
	{
		String,
		Number,
		Object,
		Array,
		Boolean,
		Null,
	}

	public class JSONValue
	{
		public JSONValueType Type { get; private set; }
		public string Str { get; private set; }
		public double Number { get; private set; }
		public JSONObject Obj { get; private set; }
		public JSONArray Array { get; private set; }
		public bool Boolean { get; private set; }

		public JSONValue(JSONValueType type)
		{
			Type = type;
		}

		public JSONValue(string str)
		{
			if (str == null)
			{
				Type = JSONValueType.Null;
				return;
			}
			Type = JSONValueType.String;
			Str = str;
		}

		public JSONValue(double number)
		{
			Type = JSONValueType.Number;
			Number = number;
		}

		public JSONValue(bool boolean)
		{
			Type = JSONValueType.Boolean;
			Boolean = boolean;
		}

		public JSONValue(JSONObject obj)
		{
			if (obj == null)
			{
				Type = JSONValueType.Null;
				return;
			}
			Type = JSONValueType.Object;
			Obj = obj;
		}

		public JSONValue(JSONArray array)
		{
			if (array == null)
			{
				Type = JSONValueType.Null;
				return;
			}
			Type = JSONValueType.Array;
			Array = array;
		}

		public static implicit operator JSONValue(string str) { return new JSONValue(str); }
		public static implicit operator JSONValue(double number) { return new JSONValue(number); }
		public static implicit operator JSONValue(bool boolean) { return new JSONValue(boolean); }
		public static implicit operator JSONValue(JSONObject obj) { return new JSONValue(obj); }
		public static implicit operator JSONValue(JSONArray array) { return new JSONValue(array); }

		// Null stands for a JSON null wherever a value is stored.
		internal static JSONValue OrNull(JSONValue value)
		{
			return value ?? new JSONValue(JSONValueType.Null);
		}

		internal static JSONValue From(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.String: return new JSONValue(e.GetString());
				case JsonValueKind.Number: return new JSONValue(e.GetDouble());
				case JsonValueKind.True: return new JSONValue(true);
				case JsonValueKind.False: return new JSONValue(false);
				case JsonValueKind.Object: return new JSONValue(JSONObject.From(e));
				case JsonValueKind.Array: return new JSONValue(JSONArray.From(e));
				default: return new JSONValue(JSONValueType.Null);
			}
		}

		internal void Write(Utf8JsonWriter w)
		{
			switch (Type)
			{
				case JSONValueType.String: w.WriteStringValue(Str); break;
				case JSONValueType.Number: w.WriteNumberValue(Number); break;
				case JSONValueType.Boolean: w.WriteBooleanValue(Boolean); break;
				case JSONValueType.Object: Obj.Write(w); break;
				case JSONValueType.Array: Array.Write(w); break;
				default: w.WriteNullValue(); break;
			}
		}

		internal static string Text(System.Action<Utf8JsonWriter> write)
		{
			using (MemoryStream ms = new MemoryStream())
			{
				using (Utf8JsonWriter w = new Utf8JsonWriter(ms, new JsonWriterOptions { Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
					write(w);
				return Encoding.UTF8.GetString(ms.ToArray());
			}
		}

		// Parses text whose root must be of the given kind; null when it is not valid JSON.
		internal static JsonElement? ParseRoot(string text, JsonValueKind kind)
		{
			if (string.IsNullOrEmpty(text))
				return null;
			try
			{
				using (JsonDocument doc = JsonDocument.Parse(text))
				{
					if (doc.RootElement.ValueKind != kind)
						return null;
					return doc.RootElement.Clone();
				}
			}
			catch (JsonException)
			{
				return null;
			}
		}

		public override string ToString()
		{
			return Text(Write);
		}
	}

	public class JSONObject : IEnumerable<KeyValuePair<string, JSONValue>>
	{
		readonly List<string> keys_ = new List<string>();
		readonly Dictionary<string, JSONValue> values_ = new Dictionary<string, JSONValue>();

		public JSONValue this[string key]
		{
			get { return GetValue(key); }
			set { Add(key, value); }
		}

		public bool ContainsKey(string key)
		{
			return values_.ContainsKey(key);
		}

		/// <summary>Adds the key, or replaces its value keeping its place.</summary>
		public void Add(string key, JSONValue value)
		{
			if (!values_.ContainsKey(key))
				keys_.Add(key);
			values_[key] = JSONValue.OrNull(value);
		}

		/// <summary>The value under the key; null when the key is absent.</summary>
		public JSONValue GetValue(string key)
		{
			JSONValue value;
			return values_.TryGetValue(key, out value) ? value : null;
		}

		/// <summary>The string under the key; null when absent or not a string.</summary>
		public string GetString(string key)
		{
			JSONValue value = GetValue(key);
			return value != null && value.Type == JSONValueType.String ? value.Str : null;
		}

		/// <summary>The number under the key; 0 when absent or not a number.</summary>
		public double GetNumber(string key)
		{
			JSONValue value = GetValue(key);
			return value != null && value.Type == JSONValueType.Number ? value.Number : 0;
		}

		/// <summary>The boolean under the key; false when absent or not a boolean.</summary>
		public bool GetBoolean(string key)
		{
			JSONValue value = GetValue(key);
			return value != null && value.Type == JSONValueType.Boolean && value.Boolean;
		}

		/// <summary>The object under the key; null when absent or not an object.</summary>
		public JSONObject GetObject(string key)
		{
			JSONValue value = GetValue(key);
			return value != null && value.Type == JSONValueType.Object ? value.Obj : null;
		}

		/// <summary>The array under the key; null when absent or not an array.</summary>
		public JSONArray GetArray(string key)
		{
			JSONValue value = GetValue(key);
			return value != null && value.Type == JSONValueType.Array ? value.Array : null;
		}

		/// <summary>The object written in the text; null when the text is not a JSON object.</summary>
		public static JSONObject Parse(string text)
		{
			JsonElement? root = JSONValue.ParseRoot(text, JsonValueKind.Object);
			return root.HasValue ? From(root.Value) : null;
		}

		internal static JSONObject From(JsonElement e)
		{
			JSONObject obj = new JSONObject();
			foreach (JsonProperty p in e.EnumerateObject())
				obj.Add(p.Name, JSONValue.From(p.Value));
			return obj;
		}

		internal void Write(Utf8JsonWriter w)
		{
			w.WriteStartObject();
			foreach (string key in keys_)
			{
				w.WritePropertyName(key);
				values_[key].Write(w);
			}
			w.WriteEndObject();
		}

		public IEnumerator<KeyValuePair<string, JSONValue>> GetEnumerator()
		{
			foreach (string key in keys_)
				yield return new KeyValuePair<string, JSONValue>(key, values_[key]);
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		public override string ToString()
		{
			return JSONValue.Text(Write);
		}
	}

	public class JSONArray : IEnumerable<JSONValue>
	{
		readonly List<JSONValue> values_ = new List<JSONValue>();

		public JSONValue this[int index]
		{
			get { return values_[index]; }
			set { values_[index] = JSONValue.OrNull(value); }
		}

		public int Length
		{
			get { return values_.Count; }
		}

		public void Add(JSONValue value)
		{
			values_.Add(JSONValue.OrNull(value));
		}

		/// <summary>The array written in the text; null when the text is not a JSON array.</summary>
		public static JSONArray Parse(string text)
		{
			JsonElement? root = JSONValue.ParseRoot(text, JsonValueKind.Array);
			return root.HasValue ? From(root.Value) : null;
		}

		internal static JSONArray From(JsonElement e)
		{
			JSONArray array = new JSONArray();
			foreach (JsonElement item in e.EnumerateArray())
				array.Add(JSONValue.From(item));
			return array;
		}

		internal void Write(Utf8JsonWriter w)
		{
			w.WriteStartArray();
			foreach (JSONValue value in values_)
				value.Write(w);
			w.WriteEndArray();
		}

		public IEnumerator<JSONValue> GetEnumerator()
		{
			return values_.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		public override string ToString()
		{
			return JSONValue.Text(Write);
		}
	}
}
