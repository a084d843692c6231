using System;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Seam.SDK.Utils.Json
{
	/// <summary>
	/// Plain JSON text to and from loose values: objects are Dictionary&lt;string, object&gt;, arrays
	/// List&lt;object&gt;, whole numbers long, other numbers double. JsonHelpers maps these onto models.
	/// </summary>
	public static class JsonParser
	{
		private static readonly JsonSerializerSettings READ_SETTINGS = new JsonSerializerSettings
		{
			// Date-like strings stay strings; the attribute converters read them.
			DateParseHandling = DateParseHandling.None,
			FloatParseHandling = FloatParseHandling.Double
		};

		/// <summary>
		/// Parses JSON text. Returns null for null or empty text.
		/// </summary>
		public static object Deserialize(string json)
		{
			if (string.IsNullOrEmpty(json))
			{
				return null;
			}
			JToken token = JsonConvert.DeserializeObject<JToken>(json, READ_SETTINGS);
			return ToValue(token);
		}

		/// <summary>
		/// Writes a value as JSON text. JsonSerialization models are written through
		/// JsonHelpers.JsonPreSerialize, as are the items of lists and dictionaries.
		/// </summary>
		public static string Serialize(object value)
		{
			return JsonConvert.SerializeObject(ToPlain(value));
		}

		private static object ToValue(JToken token)
		{
			if (token == null)
			{
				return null;
			}
			switch (token.Type)
			{
				case JTokenType.Object:
					var dictionary = new Dictionary<string, object>();
					foreach (var property in (JObject)token)
					{
						dictionary[property.Key] = ToValue(property.Value);
					}
					return dictionary;
				case JTokenType.Array:
					var list = new List<object>();
					foreach (var item in (JArray)token)
					{
						list.Add(ToValue(item));
					}
					return list;
				case JTokenType.Integer:
					object number = ((JValue)token).Value;
					return number is long ? number : (object)Convert.ToDouble(number);
				case JTokenType.Float:
					return Convert.ToDouble(((JValue)token).Value);
				case JTokenType.Boolean:
					return (bool)((JValue)token).Value;
				case JTokenType.Null:
				case JTokenType.Undefined:
					return null;
				default:
					return ((JValue)token).Value?.ToString();
			}
		}

		private static object ToPlain(object value)
		{
			if (value is JToken token)
			{
				return ToValue(token);
			}
			if (value == null || value is string || value is bool || value is char)
			{
				return value;
			}
			if (value is Enum)
			{
				return Convert.ToInt64(value);
			}
			if (value.GetType().IsPrimitive || value is decimal)
			{
				return value;
			}
			if (value is IDictionary)
			{
				var dictionary = new Dictionary<string, object>();
				foreach (DictionaryEntry entry in (IDictionary)value)
				{
					dictionary[entry.Key.ToString()] = ToPlain(entry.Value);
				}
				return dictionary;
			}
			if (value is IEnumerable)
			{
				var list = new List<object>();
				foreach (var item in (IEnumerable)value)
				{
					list.Add(ToPlain(item));
				}
				return list;
			}
			object preSerialized = JsonHelpers.JsonPreSerialize(value);
			if (!ReferenceEquals(preSerialized, value))
			{
				return ToPlain(preSerialized);
			}
			return value.ToString();
		}
	}
}
