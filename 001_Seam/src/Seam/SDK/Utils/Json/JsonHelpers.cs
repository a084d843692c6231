using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.ComponentModel;
using UnityEngine;

namespace Seam.SDK.Utils.Json
{
	/// <summary> Helpers for Serializing and Deserializing JSON data </summary>
	public static class JsonHelpers
	{
		#region Fields

		private static Type
			I_DICTIONARY_TYPE,
			LIST_TYPE,
			STRING_TYPE,
			JSON_SERIALIZATION_TYPE,
			JSON_INGONRE_TYPE,
			JSON_ENCODE_TYPE,
			JSON_CONVERTER_TYPE,
			JSON_DEFAULT_VALUE_TYPE,
			JSON_DESERIALIZE_TYPE,
			JSON_PROPERTY_TYPE,
			I_ENUMERABLE_TYPE,
			I_ENUMERABLE__TYPE,
			OBJECT_TYPE,
			DATE_TIME_TYPE;

		private static string DATE_TIME_TYPE_STRING;
		private static IDictionary<Type, Func<object, object>> DefaultEncoders;
		private static IDictionary<Type, Func<object, object>> DefaultConverters;
		#endregion

		static JsonHelpers()
		{
			I_DICTIONARY_TYPE = typeof(IDictionary);
			LIST_TYPE = typeof(List<>);
			STRING_TYPE = typeof(string);
			JSON_SERIALIZATION_TYPE = typeof(JsonSerializationAttribute);
			JSON_INGONRE_TYPE = typeof(JsonIgnoreAttribute);
			JSON_ENCODE_TYPE = typeof(JsonEncodeAsStringAttribute);
			JSON_CONVERTER_TYPE = typeof(JsonConverterAttribute);
			JSON_DEFAULT_VALUE_TYPE = typeof(JsonDefaultValueAttribute);
			JSON_DESERIALIZE_TYPE = typeof(JsonDeserializeAsTypeAttribute);
			JSON_PROPERTY_TYPE = typeof(JsonPropertyAttribute);
			I_ENUMERABLE_TYPE = typeof(IEnumerable);
			I_ENUMERABLE__TYPE = typeof(IEnumerable<>);
			OBJECT_TYPE = typeof(object);
			DATE_TIME_TYPE = typeof(DateTime);
			DATE_TIME_TYPE_STRING = typeof(DateTime).ToString();

			DefaultEncoders = new Dictionary<Type, Func<object, object>>
			{
				{ DATE_TIME_TYPE, value => ((DateTime)value).Ticks },
				{ typeof(TimeSpan), value => ((TimeSpan)value).Ticks }
			};

			DefaultConverters = new Dictionary<Type, Func<object, object>>
			{
				{ STRING_TYPE, value => Convert.ToString(value) },
				{ typeof(int), value => Convert.ToInt32(value) },
				{ typeof(int?), value => Convert.ToInt32(value) },
				{ typeof(long), value => Convert.ToInt64(value) },
				{ typeof(long?), value => Convert.ToInt64(value) },
				{ typeof(float), value => Convert.ToSingle(value) },
				{ typeof(double), value => Convert.ToDouble(value) },
				{ typeof(double?), value => Convert.ToDouble(value) },
				{ typeof(decimal), value => Convert.ToDecimal(value) },
				{ typeof(bool), value => Convert.ToBoolean(value) },
				{ typeof(bool?), value => Convert.ToBoolean(value) },
				{ DATE_TIME_TYPE, value => value is long ? new DateTime((long)value) : DateTime.Parse(value.ToString()) },
				{ typeof(TimeSpan), value => new TimeSpan((long)value) },
				{ typeof(Version), value => new Version(value.ToString()) }
			};
		}

		#region Serialization Methods

		/// <summary> Used to provide pre-serialization processing </summary>
		/// <param name="toBeSerialized"> Value to have pre-serialization processing applied to </param>
		/// <returns> Modified value </returns>
		public static object JsonPreSerialize(object toBeSerialized)
		{
			if (toBeSerialized == null)
			{
				return null;
			}

			object serializtionResult = null;

			if (IsJsonSerializable(toBeSerialized.GetType()))
			{
				serializtionResult = SerializeProperties(toBeSerialized);
			}

			return serializtionResult ?? toBeSerialized;
		}

		/// <summary>
		/// Serializes an object into a JSON string.
		/// </summary>
		/// <param name="toBeSerialized"> The object to be serialized </param>
		/// <returns> The JSON encoding </returns>
		public static string Serialize(object toBeSerialized)
		{
			return JsonParser.Serialize(toBeSerialized);
		}

		/// <summary> Typed form of Serialize, for callers that name the model type. </summary>
		public static string Serialize<T>(this T toBeSerialized)
		{
			return Serialize((object)toBeSerialized);
		}

		#endregion Serialization Methods

		#region Deserialization Methods

		/// <summary>
		/// Deserializes a JSON object into a Dictionary<string, Object> .
		/// </summary>
		/// <param name="jsonString"> JSON data to be deserialized </param>
		/// <returns> Dictionary with the deserialized JSON data </returns>
		public static IDictionary<string, object> Deserialize(string jsonString)
		{
			return JsonParser.Deserialize(jsonString) as IDictionary<string, object>;
		}

		/// <summary>
		/// Deserializes a JSON object into the <see cref="type">Type</see> provided
		/// </summary>
		/// <param name="type"> The type to deserialize to </param>
		/// <param name="values"> JSON to be deserialized </param>
		/// <returns> A new object with the values from the JSON provided </returns>
		public static object AutoDeserialize(Type type, IDictionary<string, object> values)
		{
			// An interface or abstract type marked with JsonDeserializeAsType is replaced by its
			// declared concrete type, since Activator cannot create the former.
			type = GetDeserializeAsType(type, type);
			object result = Activator.CreateInstance(type);

			//Set all properties
			const BindingFlags BINDING_FLAGS = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			foreach (var propertyInfo in type.GetProperties(BINDING_FLAGS))
			{
				// Skip if special (properties that are indexartors)
				if (propertyInfo.IsSpecialName || IsIgnored(propertyInfo))
				{
					continue;
				}

				string keyName = GetKeyName(propertyInfo);
				object value = null;
				if (values.ContainsKey(keyName))
				{
					value = values[keyName];
				}
				else
				{
					JsonDefaultValueAttribute valueAttribute = GetJsonDefaultValue(propertyInfo);
					if (valueAttribute != null)
					{
						value = valueAttribute.GetDefaultValue();
					}
					else
					{
						var attributes = propertyInfo.GetCustomAttributes(typeof(DefaultValueAttribute), false);
						if (attributes != null && attributes.Length > 0)
						{
							value = (attributes[0] as DefaultValueAttribute).Value;
						}
					}
				}

				// A converter runs only when there is a value; a missing key with no default gives
				// null, which goes through ConvertValue and comes back as null.
				JsonConverterAttribute converterAttribute = GetJsonConverter(propertyInfo);
				if (converterAttribute != null && value != null)
				{
					value = converterAttribute.FromJson(value);
				}
				else
				{
					value = ConvertValue(value, propertyInfo);
				}

				// A property that cannot take the converted value is logged and left at its
				// constructed value, so one bad field does not abort the whole object.
				try
				{
					SetValue(propertyInfo, result, value);
				}
				catch (Exception e)
				{
					Debug.Log(e.Message);
				}
			}

			return result;
		}

		/// <summary>
		/// Deserializes a JSON Array into <see cref="type">Type</see> provided with items typed as <see cref="itemType"> Type</see>
		/// </summary>
		/// <param name="type"> The type to deserialize the list to </param>
		/// <param name="itemType"> The type to deserialize the items to </param>
		/// <param name="items"> JSON to be deserialized </param>
		/// <returns> A new object with the values from the JSON provided </returns>
		public static object AutoDeserializeList(Type type, Type itemType, IList<object> items)
		{
			type = GetDeserializeAsType(type, type);
			object result = Activator.CreateInstance(type);
			// Primitives and strings go through the default converters one by one; DateTime items
			// are read with the ISO converter rather than from ticks.
			if (itemType.IsPrimitive || itemType == STRING_TYPE)
			{
				foreach (object value in items)
				{
					((IList)result).Add(ConvertValue(value, itemType, null));
				}
			}
			else if (itemType.ToString().Equals(DATE_TIME_TYPE_STRING))
			{
				JsonIsoDateTimeConverterAttribute converter = new JsonIsoDateTimeConverterAttribute();
				foreach (object value in items)
				{
					((IList)result).Add(converter.FromJson(value));
				}
			}
			else
			{
				// Every other item must be a JSON object; an item of any other shape makes this
				// cast throw.
				foreach (IDictionary<string, object> value in items)
				{
					// If the item type can hold a plain Dictionary<string, object>, the parsed
					// object is stored without mapping.
					if (itemType.IsAssignableFrom(typeof(Dictionary<string, object>))) //check if type is same as item type
					{
						((IList)result).Add(value);
					}
					else
					{
						object nestedValue = AutoDeserialize(itemType, value);
						((IList)result).Add(nestedValue);
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Deserializes a JSON string into <see cref="type">Type</see> provided
		/// </summary>
		/// <param name="type"> The type of the object to be deserialized </param>
		/// <param name="data"> JSON to be deserialized </param>
		/// <returns> A new object with the values from the JSON provided </returns>
		public static object AutoDeserialize(Type type, string data)
		{
			type = GetDeserializeAsType(type, type);
			object result = Activator.CreateInstance(type);

			if (type.GetInterface("IList") != null)
			{
				var jsonArrayResult = JsonParser.Deserialize(data) as IList<object>;
				// The item type is read from the base type's indexer, or from the type's own indexer
				// when the type is a generic list itself.
				var primaryListItemType = (type.BaseType.GetProperty("Item") ?? type.GetProperty("Item")).PropertyType;
				result = AutoDeserializeList(type, primaryListItemType, jsonArrayResult);
			}
			else if (type.GetInterface("IDictionary") != null)
			{
				foreach (var entry in (JsonParser.Deserialize(data) as IDictionary<string, object>))
				{
					((IDictionary)result).Add(entry.Key, entry.Value);
				}
			}
			else
			{
				IDictionary<string, object> values = JsonParser.Deserialize(data) as IDictionary<string, object>;
				result = AutoDeserialize(type, values);
			}

			return result;
		}
		#endregion

		#region Internal Methods

		private static void SetValue(PropertyInfo propertyInfo, object instance, object value)
		{
			// Handle inherited base properties
			if (propertyInfo.DeclaringType != propertyInfo.ReflectedType)
			{
				propertyInfo = propertyInfo.DeclaringType.GetProperty(propertyInfo.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			}
			propertyInfo.SetValue(instance, value, null);
		}

		/// <summary>
		/// Generic version of AutoDeserialize
		/// </summary>
		/// <typeparam name="T"> The type to deserialize to </typeparam>
		/// <param name="jsonEncoding"> JSON to be deserialized </param>
		/// <returns> New instance of the generic type with the values from <see cref="jsonEncoding">JSON</see></returns>
		public static T AutoDeserialize<T>(this string jsonEncoding) where T : class, new()
		{
			return (T)AutoDeserialize(typeof(T), jsonEncoding);
		}

		private static IDictionary<string, object> SerializeProperties(object toBeSerialized)
		{
			IDictionary<string, object> result = new Dictionary<string, object>();

			var propertyInfos = toBeSerialized.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			foreach (var propertyInfo in propertyInfos)
			{
				// Skip if special (properties that are indexartors) or ignored
				if (propertyInfo.IsSpecialName || IsIgnored(propertyInfo))
				{
					continue;
				}

				object value = propertyInfo.GetValue(toBeSerialized, null);
				// Null properties are omitted from the output rather than written as null, so on
				// reading they fall back to their defaults.
				if (value != null)
				{
					var converterAttribute = GetJsonConverter(propertyInfo);
					if (converterAttribute != null)
					{
						value = converterAttribute.ToJson(value);
						// A converter's output is itself pre-serialized, so it may return another
						// JsonSerialization object and still be written as a nested dictionary.
						result.Add(GetKeyName(propertyInfo), JsonPreSerialize(value));
					}
					else if (IsEncodeAsString(propertyInfo))
					{
						result.Add(GetKeyName(propertyInfo), value.ToString());
					}
					else
					{
						// Exact runtime type lookup: DateTime and TimeSpan are written as tick
						// counts, and DefaultConverters reads a long back with new DateTime(ticks)
						// or new TimeSpan(ticks), so the two tables must stay paired.
						Func<object, object> encoder;
						if (DefaultEncoders.TryGetValue(value.GetType(), out encoder))
						{
							value = encoder(value);
						}
						else if (value.GetType().IsEnum)
						{
							// Enums are written as their integer value; ConvertEnum reads a long back
							// through the underlying type and also accepts a case-insensitive name
							// string.
							value = Enum.GetUnderlyingType(value.GetType()) == typeof(long) ? (object)Convert.ToInt64(value) : Convert.ToInt32(value);
						}

						result.Add(GetKeyName(propertyInfo), JsonPreSerialize(value));
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Checks if a type is json serializable
		/// </summary>
		/// <param name="type"> The type to be checked</param>
		/// <returns> A boolean with the result</returns>
		public static bool IsJsonSerializable(Type type)
		{
			object[] attributes = type.GetCustomAttributes(JSON_SERIALIZATION_TYPE, false);
			return attributes != null && attributes.Length > 0;
		}

		private static bool IsIgnored(PropertyInfo propertyInfo)
		{
			object[] attributes = propertyInfo.GetCustomAttributes(JSON_INGONRE_TYPE, true);
			return attributes != null && attributes.Length > 0;
		}

		private static bool IsEncodeAsString(PropertyInfo propertyInfo)
		{
			object[] attributes = propertyInfo.GetCustomAttributes(JSON_ENCODE_TYPE, true);
			return attributes != null && attributes.Length > 0;
		}

		private static JsonConverterAttribute GetJsonConverter(PropertyInfo propertyInfo)
		{
			JsonConverterAttribute[] attributes = propertyInfo.GetCustomAttributes(JSON_CONVERTER_TYPE, true) as JsonConverterAttribute[];
			if (attributes == null || attributes.Length <= 0)
			{
				return null;
			}

			return attributes[0];
		}

		private static JsonDefaultValueAttribute GetJsonDefaultValue(PropertyInfo propertyInfo)
		{
			JsonDefaultValueAttribute[] attributes = propertyInfo.GetCustomAttributes(JSON_DEFAULT_VALUE_TYPE, true) as JsonDefaultValueAttribute[];
			if (attributes == null || attributes.Length <= 0)
			{
				return null;
			}

			return attributes[0];
		}

		private static JsonDeserializeAsTypeAttribute GetJsonDeserializeAs(Type type)
		{
			JsonDeserializeAsTypeAttribute[] attributes = type.GetCustomAttributes(JSON_DESERIALIZE_TYPE, true) as JsonDeserializeAsTypeAttribute[];
			if (attributes == null || attributes.Length <= 0)
			{
				return null;
			}

			return attributes[0];
		}

		private static JsonDeserializeAsTypeAttribute GetJsonDeserializeAs(PropertyInfo propertyInfo)
		{
			JsonDeserializeAsTypeAttribute[] attributes = propertyInfo.GetCustomAttributes(JSON_DESERIALIZE_TYPE, true) as JsonDeserializeAsTypeAttribute[];
			if (attributes == null || attributes.Length <= 0)
			{
				return null;
			}

			return attributes[0];
		}

		private static string GetKeyName(PropertyInfo propertyInfo)
		{
			// The key defaults to the property name with only its first letter lowered, e.g.
			// "UserId" becomes "userId"; a JsonProperty key replaces it entirely.
			string keyName = GetLowerCamelCase(propertyInfo.Name);
			object[] attributes = propertyInfo.GetCustomAttributes(JSON_PROPERTY_TYPE, true);
			if (attributes != null && attributes.Length > 0)
			{
				keyName = ((JsonPropertyAttribute)attributes[0]).Key;
			}
			return keyName;
		}

		private static string GetLowerCamelCase(string str)
		{
			StringBuilder result = new StringBuilder(str);
			result[0] = char.ToLower(result[0]);
			return result.ToString();
		}

		private static bool IsDeserializeAsTypeEligible(Type type)
		{
			if (type == null)
			{
				return false;
			}

			// Interfaces and abstract types qualify for a substitute type; an array or IEnumerable
			// qualifies only when its element type does, checked recursively.
			if (type.IsInterface || type.IsAbstract)
			{
				return true;
			}

			if (!IsArrayLike(type))
			{
				return false;
			}

			return IsDeserializeAsTypeEligible(GetArrayElementType(type));
		}

		private static bool IsDeserializeListAsTypeEligible(Type type)
		{
			if (type.IsInterface || type.IsAbstract)
			{
				return true;
			}

			if (!IsListLike(type))
			{
				return false;
			}

			return IsDeserializeAsTypeEligible(GetListElementType(type));
		}

		private static Type GetDeserializeAsType(Type type, Type defaultType = null)
		{
			Type typeAppliingTo = defaultType;

			if (IsDeserializeAsTypeEligible(type))
			{
				JsonDeserializeAsTypeAttribute deserializeAttribute = GetJsonDeserializeAs(type);

				if (deserializeAttribute != null)
				{
					typeAppliingTo = deserializeAttribute.DeserializeAsType;
				}
			}

			return typeAppliingTo;
		}

		private static Type GetDeserializeAsType(PropertyInfo propertyInfo, Type defaultType = null)
		{
			Type typeAppliingTo = defaultType;

			if (IsDeserializeAsTypeEligible(propertyInfo.PropertyType))
			{
				JsonDeserializeAsTypeAttribute deserializeAttribute = GetJsonDeserializeAs(propertyInfo);

				if (deserializeAttribute != null)
				{
					typeAppliingTo = deserializeAttribute.DeserializeAsType;
				}
			}

			return typeAppliingTo;
		}

		private static Type GetDeserializeListAsType(PropertyInfo propertyInfo, Type defaultType = null)
		{
			Type typeAppliingTo = defaultType;

			if (IsDeserializeListAsTypeEligible(propertyInfo.PropertyType))
			{
				JsonDeserializeAsTypeAttribute deserializeAttribute = GetJsonDeserializeAs(propertyInfo);

				if (deserializeAttribute != null)
				{
					typeAppliingTo = deserializeAttribute.DeserializeAsType;
				}
			}

			return typeAppliingTo;
		}

		#region Value Type Conversion Methods

		private static object ConvertEnum(Type enumType, object value)
		{
			if (value.GetType().IsEnum || value.GetType() == Enum.GetUnderlyingType(enumType))
			{
				return value;
			}

			if (value is string)
			{
				return Enum.Parse(enumType, (string)value, true);
			}

			if (value is long)
			{
				return Convert.ChangeType(value, Enum.GetUnderlyingType(enumType));
			}

			return value;
		}

		private static Array ConvertArray(IList values, Type elementType, Type deserializeAs = null)
		{
			// The array is sized from the input count, so an empty JSON array yields an empty
			// array rather than null.
			Array array = Array.CreateInstance(elementType, values.Count);
			for (int i = 0; i < array.Length; i++)
			{
				// A substitute type from JsonDeserializeAsType is applied to each element, while
				// the array itself keeps the declared element type.
				array.SetValue(ConvertValue(values[i], deserializeAs ?? elementType, null), i);
			}

			return array;
		}

		private static bool IsArrayLike(Type expectedType)
		{
			return expectedType.IsArray ||
				expectedType == I_ENUMERABLE_TYPE ||
				(expectedType.IsGenericType && expectedType.GetGenericTypeDefinition() == I_ENUMERABLE__TYPE);
		}

		private static bool IsListLike(Type expectedType)
		{
			if (ExtractListInterfaceType(expectedType) != null)
			{
				return true;
			}

			return expectedType.IsGenericType && expectedType.GetGenericTypeDefinition() == LIST_TYPE;
		}

		private static Type ExtractListInterfaceType(Type type)
		{
			return type.GetInterface(typeof(IList<>)?.Name);
		}

		private static bool IsDictionaryTypeLike(Type expectedType)
		{
			// Only dictionaries with a value type other than object are mapped entry by entry; the
			// generic-argument index assumes a generic type with two arguments.
			return expectedType.GetInterface(I_DICTIONARY_TYPE.Name) == I_DICTIONARY_TYPE
				&& expectedType.GetGenericArguments()[1] != OBJECT_TYPE;
		}

		private static object ConvertValue(object value, PropertyInfo propertyInfo)
		{
			if (IsArrayLike(propertyInfo.PropertyType))
			{
				return ConvertValue(value, propertyInfo.PropertyType, GetDeserializeAsType(propertyInfo, null));
			}

			if (IsListLike(propertyInfo.PropertyType))
			{
				return ConvertValue(value, propertyInfo.PropertyType, GetDeserializeListAsType(propertyInfo));
			}

			if (IsDictionaryTypeLike(propertyInfo.PropertyType))
			{
				// Entries whose value is not a JSON object are dropped, and a value not held as a
				// Dictionary<string, object> gives null.
				return ConvertDictionaryTypeValue(value as Dictionary<string, object>, propertyInfo.PropertyType);
			}

			return ConvertValue(value, GetDeserializeAsType(propertyInfo, propertyInfo.PropertyType));
		}

		private static Type GetArrayElementType(Type type)
		{
			Type elementType = null;
			if (type == I_ENUMERABLE_TYPE)
			{
				elementType = OBJECT_TYPE;
			}
			else if (type.IsGenericType && type.GetGenericTypeDefinition() == I_ENUMERABLE__TYPE)
			{
				elementType = type.GetGenericArguments()[0];
			}
			else
			{
				elementType = type.GetElementType();
			}
			return elementType;
		}

		private static Type GetListElementType(Type type)
		{
			Type elementType = null;

			if (type.IsGenericType && type.GetGenericTypeDefinition() == LIST_TYPE)
			{
				elementType = type.GetGenericArguments()[0];
			}

			if (elementType == null)
			{
				Type listInterface = ExtractListInterfaceType(type);
				if (listInterface != null && listInterface.GetGenericArguments().Length > 0)
				{
					elementType = listInterface.GetGenericArguments()[0];
				}
			}

			return elementType;
		}

		private static object ConvertValue(object value, Type expectedType, Type deserializeAsType = null)
		{
			if (value == null)
			{
				return null;
			}

			// An instance already of the expected type (or a subtype) is returned unchanged, so
			// values the parser already produced in the right shape skip every converter below.
			if (expectedType.IsAssignableFrom(value.GetType()))
			{
				return value;
			}

			object convertedValue = value;
			IDictionary<string, object> nestedJson = value as IDictionary<string, object>;
			// Only a nested JSON object whose target type carries JsonSerialization is mapped
			// property by property; any other dictionary falls through to the default converters
			// and enum, array and list handling.
			if (nestedJson != null && IsJsonSerializable(expectedType))
			{
				convertedValue = AutoDeserialize(expectedType, nestedJson);
			}
			else
			{
				// A miss leaves converter null, so the enum, array and list checks below run in
				// that order; a type matching none of them is returned as the raw parsed value,
				// which SetValue may then reject.
				Func<object, object> converter = null;
				DefaultConverters.TryGetValue(expectedType, out converter);

				if (converter != null)
				{
					convertedValue = converter(value);
				}
				else if (expectedType.IsEnum)
				{
					convertedValue = ConvertEnum(expectedType, value);
				}
				else if (IsArrayLike(expectedType))
				{
					Type elementType = GetArrayElementType(expectedType);
					convertedValue = ConvertArray((IList)value, elementType, deserializeAsType);
				}
				else if (IsListLike(expectedType))
				{
					Type elementType = GetListElementType(expectedType);
					if (deserializeAsType != null && elementType != null && elementType.IsAssignableFrom(deserializeAsType))
					{
						elementType = deserializeAsType;
					}
					convertedValue = AutoDeserializeList(expectedType, elementType, (IList<object>)value);
				}
			}

			return convertedValue;
		}

		private static object ConvertDictionaryTypeValue(Dictionary<string, object> myDictionary, Type type)
		{
			if (myDictionary == null)
			{
				return null;
			}

			object returnValue = Activator.CreateInstance(type);
			Type itemType = type.GetGenericArguments()[1];

			foreach (var curr in myDictionary)
			{
				Dictionary<string, object> currentDictionaryValue = curr.Value as Dictionary<string, object>;
				if (currentDictionaryValue != null)
					((IDictionary)returnValue).Add(curr.Key, AutoDeserialize(itemType, currentDictionaryValue));
			}

			return returnValue;
		}

		#endregion

		#endregion

		#region File IO
		///<summary>
		///	Parses a specified JSON file and converts the JSON to a C# friendly Object
		///</summary>
		///<param name="filePath">Path to a file containing JSON data</param>
		///<returns>C#-friendly object</returns>
		public static IDictionary<string, object> ParseFile(string filePath)
		{
			IDictionary<string, object> result;
			using (StreamReader r = File.OpenText(filePath))
			{
				// The cast throws if the file's top-level JSON is not an object.
				result = (IDictionary<string, object>)JsonParser.Deserialize(r.ReadToEnd());
			}

			return result;
		}

		///<summary>
		///	Serializes a C# data object and saves it to the specified filepath as a JSON
		///</summary>
		///<param name="toBeSerialized">C#-friendly data structure to save to JSON file</param>
		///<param name="filePath">Path to target destination of file</param>
		public static void SerializeToFile(object toBeSerialized, string filePath)
		{
			string json = Serialize(toBeSerialized);
			// The second argument false overwrites any existing file instead of appending.
			using (StreamWriter r = new StreamWriter(filePath, false))
			{
				r.Write(json);
			}
		}
		#endregion File IO
	}
}
