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
            // Parses existingValue rather than the reader's token, and throws if existingValue is
            // null.
            if (!DateTime.TryParse(existingValue.ToString(), out dt))
                return DateTime.MinValue;
            return dt.ToUniversalTime();
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            var dt = (DateTime)value;
            dt = dt.ToUniversalTime();

            // Always writes in the round-trip "o" pattern after converting to UTC.
            writer.WriteValue(dt.ToString(DefaultDateFormat));
        }
    }
}
