using System;
using System.Collections.Generic;
using System.Globalization;

namespace Raltero.Slots.Utils.Json
{
    /// <summary>
    /// This attribute is used as a base for attributes that specify conversion to or from Json data types.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public abstract class JsonConverterAttribute : Attribute
    {
        /// <summary>
        /// Converts a given data value, typically Json data, into a custom value.  Returns the converted value.  Typically
        /// the sub-class overriding this method will attempt to cast the input value to an expected
        /// type and then return a value of another expected type.
        /// </summary>
        public virtual object FromJson(object value)
        {
            // The base behaviour passes the value through unchanged in both directions. Subclasses
            // override one or both methods.
            return value;
        }

        /// <summary>
        /// Converts a given custom value into a supported JsonSerializer data value, such as IList&lt;object&gt;,
        /// IDictionary&lt;string, object&gt;, long, double, string, or boolean.  Returns the converted value.
        /// </summary>
        public virtual object ToJson(object value)
        {
            return value;
        }
    }

    /// <summary>
    /// This decorator provides a default value for an export attribute or import field when the export or
    /// import discovers a null value.  The underlying type of this attribute subclass is used to
    /// create the default value the first time it is needed.
    /// Warning: It is possible to myticly provide an invalid default value that wont be caught by
    /// the compiler!
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class JsonDefaultValueAttribute : Attribute
    {
        /// <summary>
        /// Protected so a subclass can supply its default by overriding GetDefaultValue instead of
        /// passing a constructor argument. DefaultValue then stays null.
        /// </summary>
        protected JsonDefaultValueAttribute()
        {
        }

        /// <summary>
        /// Creates an instance of this attribute that specifies the given instance as the default value
        /// </summary>
        /// <param name="defaultValue">The default value that should be constructuded</param>
        public JsonDefaultValueAttribute(object defaultValue)
        {
            // Every GetDefaultValue call returns this same instance, so a mutable object given
            // here is shared by every place that receives the default.
            DefaultValue = defaultValue;
        }

        /// <summary>
        /// Private, so subclasses can reach the stored value only through GetDefaultValue.
        /// </summary>
        private object DefaultValue { get; set; }

        /// <summary>
        /// Provides the default value for use by an importer.  Typically this method
        /// constructs a new instance of the underlying type using the default constructor.
        /// This method provides less constrict coupling than other potential out of the box
        /// options such as providing Type as the constructor argument.
        /// </summary>
        public virtual object GetDefaultValue()
        {
            return DefaultValue;
        }
    }

    /// <summary>
    /// Identifies a type that should be instantiated when deserializing a collection or
    /// dictionary.
    /// </summary>
    [AttributeUsage(AttributeTargets.Interface | AttributeTargets.Class | AttributeTargets.Property)]
    public class JsonDeserializeAsTypeAttribute : Attribute
    {
        /// <summary>
        /// Constructs an instance of the attribute that specifies the type that should be deserialized
        /// </summary>
        /// <param name="deserializeAs">An instance of the type that should be bused as a template for
        ///   the underlying type of the collection or dictionary that is being deserialized</param>
        public JsonDeserializeAsTypeAttribute(Type deserializeAs)
        {
            // Stores the Type itself, not an instance of it.
            DeserializeAsType = deserializeAs;
        }

        /// <summary>
        /// The type that should be used when deserializing a collection.  This property is usually
        /// accessed indirectly by the Json deserializer.
        /// </summary>
        public Type DeserializeAsType { get; private set; }
    }

    /// <summary>
    /// This decorator extends the default value attribute.  Use this attribute when you
    /// need to provide an empty dictionary as a default value and you prefer to use
    /// the JsonSerializer.DictionaryType static property instead of specifing the
    /// underlying Dictionary type as an argument to the decorator.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class JsonDictionaryDefaultValueAttribute : JsonDefaultValueAttribute
    {
        /// <summary>
        /// Identifies that the keys in the dictionary created by this attribtes are case sensitive.  The
        /// default value is false.  Use true if the dictionary in the Json string has keys that differ only
        /// by case.  Setting this value to false improves flexible but opens up the possibility that
        /// data loss could occur if the dictionary has two keys that difffer only by case.
        /// </summary>
        public bool CaseSensitive { get; set; }

        /// <summary>
        /// Builds a new dictionary on each call, so no two properties share one. Keys compare
        /// case-insensitively unless CaseSensitive is set. The base DefaultValue is not used here.
        /// </summary>
        public override object GetDefaultValue()
        {
            return new Dictionary<string, object>(CaseSensitive ? StringComparer.InvariantCulture : StringComparer.InvariantCultureIgnoreCase);
        }
    }

    /// <summary>
    /// A marker attribute with no data. Only its presence on a property matters.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class JsonEncodeAsStringAttribute : System.Attribute
    {
        public JsonEncodeAsStringAttribute()
        {
        }
    }

    /// <summary>
    /// Designates a field or property that should not be serialized.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class JsonIgnoreAttribute : Attribute
    {
        /// <summary>
        /// Constructs an instance of the attribute.
        /// </summary>
        public JsonIgnoreAttribute()
        {
        }
    }

    /// <summary>
    /// Allow overriding of the default property/field key used
    /// when serializing and deserializing Json.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class JsonPropertyAttribute : Attribute
    {
        /// <summary>
        /// Construct an instance of the attribute.
        /// </summary>
        /// <param name="key">Key to use as the property name when serializing and deserializing Json.</param>
        public JsonPropertyAttribute(string key)
        {
            Key = key;
        }

        /// <summary>
        /// Key to use as the property name when serializing and deserializing Json.
        /// </summary>
        public string Key { get; private set; }
    }

    /// <summary>
    /// This attribute identifies that a class should be serialized when
    /// certain conditions are met, disabling the default behavior of the
    /// serializer to use only public items.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class JsonSerializationAttribute : System.Attribute
    {
        public JsonSerializationAttribute()
        {
        }
    }

    /// <summary>
    /// This converter translates a Json representation of data ticks to a C# date time instance
    /// and vice versa.  Applying this attribute to a property will cause the property to serialize
    /// with the specified representation format, and deserialize correctly.
    /// </summary>
    public class JsonDateTimeTicksConverterAttribute : JsonConverterAttribute
    {
        /// <summary>
        /// Stores the ticks in the given Json value as a C# DateTime value.
        /// </summary>
        /// <param name="value">a long value of a Json export for a DateTime value in ticks.</param>
        /// <returns>A DateTime value constructed from the given long ticks value.</returns>
        public override object FromJson(object value)
        {
            // The value must be a boxed long; a boxed int or double throws InvalidCastException.
            // One tick is 100 nanoseconds, so 864000000000 ticks is one day after
            // DateTime.MinValue.
            return new DateTime((long)value);
        }

        /// <summary>
        /// Extracts a the ticks from the given DateTime value as a long value that can be exported by this serializer.
        /// </summary>
        /// <param name="value">A DateTime value</param>
        /// <returns>A long value of the ticks extracted from the DateTime value.</returns>
        public override object ToJson(object value)
        {
            // Only the ticks are written, not Kind, so a round trip returns a DateTime of
            // unspecified kind.
            return ((DateTime)value).Ticks;
        }
    }

    /// <summary>
    /// This converter translates a Json object instance into a C# dictionary with string values and
    /// vice versa.  Applying this attribute to a property will cause the property to serialize
    /// with the specified representation format, and deserialize correctly.  Typically Json objects
    /// only hold a single value type for all object members, a safer option is to use the
    /// JsonDictionaryStrObjConverterAttribute for that case.
    /// </summary>
    /// <warning>Data loss can occur if more than one key in the dictionary are case sensitive.</warning>
    public class JsonDictionaryStrStrConverterAttribute : JsonConverterAttribute
    {
        /// <summary>
        /// Identifies that the keys in the dictionary created by this attribtes are case sensitive.  The
        /// default value is false.  Use true if the dictionary in the Json string has keys that differ only
        /// by case.  Setting this value to false improves flexible but opens up the possibility that
        /// data loss could occur if the dictionary has two keys that difffer only by case.
        /// </summary>
        public bool CaseSensitive { get; set; }

        /// <summary>
        /// Converts from a dictionary string-object to a dictionary string-string.  This method allows for deserializing
        /// homogenous Json data types as strings.  All elements of the Json object must have the same type when
        /// using this method.
        /// </summary>
        /// <param name="value">An IDictionary&lt;str, object&gt; or nullptr</param>
        /// <exception cref="System.InvalidCastException">Thrown when the co</exception>
        /// <returns>A Dictionary where all keys are strict or null</returns>
        public override object FromJson(object value)
        {
            // A null input returns null.
            var objDict = value as IDictionary<string, object>;
            if (value == null)
            {
                return null;
            }
            else
            {
                // Without CaseSensitive, keys that differ only by case collapse into one entry.
                // The key first seen is kept and the later value wins: "Id":1 followed by "ID":2
                // leaves Id mapped to "2".
                IDictionary<string, string> strDict = new Dictionary<string, string>(CaseSensitive ? StringComparer.InvariantCulture : StringComparer.InvariantCultureIgnoreCase);

                // This call wil throw if the object dict cannot be converted to a Dictionary<string, string>
                foreach (var entry in objDict)
                {
                    // Convert.ToString gives an empty string for null and formats numbers with the
                    // current culture. A nested list or object becomes its type name.
                    strDict[entry.Key] = Convert.ToString(entry.Value);
                }

                return strDict;
            }
        }
    }

    /// <summary>
    /// This converter translates a Json string that is using an ISO date format
    /// to a DateTime instance and vice versa.  Applying this attribute to a property will
    /// cause the property to serialize with the Iso compatible format instead of using
    /// the default behavior.
    /// </summary>
    public class JsonIsoDateTimeConverterAttribute : JsonConverterAttribute
    {
        /// <summary>
        /// Constructs an instance of the attribute that uses the default format
        /// </summary>
        /// <see cref="DefaultDateFormat"/>
        public JsonIsoDateTimeConverterAttribute()
        {
            // ToJson also falls back to DefaultDateFormat if DateFormat is later set to null.
            DateFormat = DefaultDateFormat;
        }

        /// <summary>
        /// Constructs an instance of the attribute that uses the given format
        /// </summary>
        /// <param name="dateFormat">A string in the Iso date format that will be used to translate
        ///                             the date into a string</param>
        public JsonIsoDateTimeConverterAttribute(string dateFormat)
        {
            DateFormat = dateFormat;
        }

        /// <summary>
        /// The conversion format to be used when translating the date from Json to a C# DateTime and
        /// vice versa.  Use the DefaultDateFormat value to set to the default behavior or allow the default
        /// constructor to initialize the value.  When writing the date format special attention must
        /// be paid to case used in the string.  The 'm' and 'M' characters specify months and the 'h'
        /// and 'H' characters specify hours.  'D' and 'd' specify days.  It can cause problems if
        /// the 'm' and 'h' characters are capitalized.
        /// </summary>
        /// <example>yyyy-MM-dd specifies 2015-05-08.<see href="https://msdn.microsoft.com/en-us/library/8kb3ddd4(v=vs.71).aspx">MSDN Date Format Strings</see></example>
        public string DateFormat { get; set; }

        /// <summary>
        /// Converts from a Json ISO string format to a C# DateTime instance.  The the conversion string
        /// format returns the minimum DateTime value.
        /// </summary>
        /// <param name="value">A string value that can be in any of the supported DateTime.TryParse() parseable formats</param>
        /// <returns>A DateTime instance for the parsed date</returns>
        public override object FromJson(object value)
        {
            DateTime parsedDate;
            // Parsing ignores DateFormat and accepts any text DateTime.TryParse accepts under the
            // current culture. Text that does not parse gives DateTime.MinValue instead of
            // throwing. A null value throws on ToString.
            if (!DateTime.TryParse(value.ToString(), null, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal, out parsedDate))
            {
                return DateTime.MinValue;
            }

            // Text with no offset is treated as UTC, matching what ToJson writes.
            return parsedDate.ToUniversalTime();
        }

        /// <summary>
        /// Converts the given DateTime value into a Json string in the specified Iso date
        /// format.
        /// </summary>
        /// <param name="value">A DateTime to be converted</param>
        /// <returns>A string value for the given DateTime in the specified date format</returns>
        public override object ToJson(object value)
        {
            var dateTime = (DateTime)value;
            // An unspecified-kind value is treated as local time when converted. With the "o"
            // format the UTC result ends in Z.
            dateTime = dateTime.ToUniversalTime();
            return dateTime.ToString(DateFormat ?? DefaultDateFormat);
        }

        /// <summary>
        /// This is the default date format for serializing dates as ISO/UTC.
        /// </summary>
        public const string DefaultDateFormat = "o";
    }

    /// <summary>
    /// Stores a TimeSpan as its tick count. 10000000 ticks is one second.
    /// </summary>
    public class JsonTimeSpanTicksConverterAttribute : JsonConverterAttribute
    {
        public override object FromJson(object value)
        {
            // The value must be a boxed long; any other numeric type throws InvalidCastException.
            return new TimeSpan((long)value);
        }

        public override object ToJson(object value)
        {
            return ((TimeSpan)value).Ticks;
        }
    }
}
