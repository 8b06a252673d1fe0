// Stand-in for GameSparks' GSData and GSRequestData: a JSON object (Dictionary<string,object>) with typed getters and adders.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace GameSparks.Core
{
	/// <summary>An object of JSON data: nested objects are Dictionary&lt;string,object&gt;, arrays List&lt;object&gt;, numbers long or double.</summary>
	public class GSData
	{
		protected Dictionary<string, object> data;

		public GSData() { data = new Dictionary<string, object>(); }
		public GSData(IDictionary<string, object> data)
		{
			this.data = data as Dictionary<string, object> ?? new Dictionary<string, object>(data ?? new Dictionary<string, object>());
		}

		public IDictionary<string, object> BaseData { get { return data; } }
		public string JSON { get { return GSJson.To(data); } }
		public bool ContainsKey(string key) { return data.ContainsKey(key); }

		object Value(string key)
		{
			object v;
			return key != null && data.TryGetValue(key, out v) ? v : null;
		}

		public string GetString(string key)
		{
			object v = Value(key);
			if (v == null || v is string) return (string)v;
			if (v is IDictionary || v is IList) return GSJson.To(v);
			return Convert.ToString(v, CultureInfo.InvariantCulture);
		}

		public long? GetLong(string key)
		{
			object v = Value(key);
			if (v == null || v is bool || v is string || v is IEnumerable) return null;
			return Convert.ToInt64(v, CultureInfo.InvariantCulture);
		}

		public int? GetInt(string key)
		{
			long? v = GetLong(key);
			return v == null ? (int?)null : (int)v.Value;
		}

		public bool? GetBoolean(string key)
		{
			object v = Value(key);
			return v is bool ? (bool)v : (bool?)null;
		}

		public GSData GetGSData(string key)
		{
			var v = Value(key) as IDictionary<string, object>;
			return v == null ? null : new GSData(v);
		}

		public GSData GetObject(string key) { return GetGSData(key); }

		/// <summary>The array's elements as they are held: objects come as Dictionary&lt;string,object&gt;.</summary>
		public List<object> GetObjectList(string key)
		{
			var v = Value(key) as IList;
			if (v == null) return null;
			var list = new List<object>();
			foreach (object e in v) list.Add(e);
			return list;
		}

		public List<string> GetStringList(string key)
		{
			var v = Value(key) as IList;
			if (v == null) return null;
			var list = new List<string>();
			foreach (object e in v) list.Add(e == null ? null : e as string ?? Convert.ToString(e, CultureInfo.InvariantCulture));
			return list;
		}

		public override string ToString() { return JSON; }
	}

	/// <summary>The data a request carries; built with the Add... methods.</summary>
	public class GSRequestData : GSData
	{
		public GSRequestData() { }

		/// <summary>Adds any value: a string, number, bool, list, GSData or dictionary.</summary>
		public GSRequestData Add(string key, object value)
		{
			data[key] = value is GSData ? ((GSData)value).BaseData : value;
			return this;
		}
		public GSRequestData AddString(string key, string value) { return Add(key, value); }
		public GSRequestData AddBoolean(string key, bool value) { return Add(key, value); }
		public GSRequestData AddNumber(string key, long value) { return Add(key, value); }
		public GSRequestData AddObject(string key, GSData value) { return Add(key, value); }
	}

	/// <summary>Turns JSON text into Dictionary/List/long/double/string/bool and back, through MiniJSON.</summary>
	public static class GSJson
	{
		public static string To(object value) { return Facebook.MiniJSON.Json.Serialize(value); }

		public static object From(string json) { return Facebook.MiniJSON.Json.Deserialize(json); }

		/// <summary>A deep copy through JSON, as data is when it crosses the wire.</summary>
		public static Dictionary<string, object> Copy(IDictionary<string, object> value)
		{
			return value == null ? null : (Dictionary<string, object>)From(To(value));
		}
	}
}
