/*
 * Json.NET converter that writes DateTimes as UTC round-trip text and reads tokens back as UTC
 * DateTimes.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Seam.SDK.Utils.Json
{
    public class JsonNetIsodateTimerConverter : DateTimeConverterBase
    {
        public const string DefaultDateFormat = "o";

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            DateTime dt;
            // Parses the reader's token, and returns DateTime.MinValue if it is null or cannot be
            // parsed.
            if (reader.Value is DateTime)
                return ((DateTime)reader.Value).ToUniversalTime();
            // String tokens are parsed with the current culture and no style flags, so text
            // lacking an offset is taken as local time before conversion to UTC.
            if (reader.Value == null || !DateTime.TryParse(reader.Value.ToString(), out dt))
                return DateTime.MinValue;
            return dt.ToUniversalTime();
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            var dt = (DateTime)value;
            dt = dt.ToUniversalTime();

            writer.WriteValue(dt.ToString(DefaultDateFormat));
        }
    }
}
