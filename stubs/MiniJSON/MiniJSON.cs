// Stand-in for MiniJSON (the small JSON reader/writer bundled with the Facebook and Swrve Unity SDKs): Json.Deserialize /
// Json.Serialize over plain Dictionary<string, object>, List<object>, string, long, double, bool and null; built on Newtonsoft.Json.
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MiniJsonStandIn
{
    internal static class MiniJsonCore
    {
        /// <summary>Objects become Dictionary&lt;string, object&gt;, arrays List&lt;object&gt;, integers long, reals double. Bad JSON gives null.</summary>
        public static object Deserialize(string json)
        {
            if (json == null)
            {
                return null;
            }

            try
            {
                return ToPlain(JToken.Parse(json));
            }
            catch (JsonReaderException)
            {
                return null;
            }
        }

        /// <summary>
        /// Json.NET writes objects that are not dictionaries, lists, strings, numbers or bools from
        /// their public members. MiniJSON writes such an object's ToString() as a string.
        /// </summary>
        public static string Serialize(object value)
        {
            return JsonConvert.SerializeObject(value);
        }

        private static object ToPlain(JToken token)
        {
            switch (token.Type)
            {
                case JTokenType.Object:
                    var dict = new Dictionary<string, object>();
                    foreach (var property in ((JObject)token).Properties())
                    {
                        dict[property.Name] = ToPlain(property.Value);
                    }
                    return dict;
                case JTokenType.Array:
                    var list = new List<object>();
                    foreach (var item in (JArray)token)
                    {
                        list.Add(ToPlain(item));
                    }
                    return list;
                case JTokenType.Integer:
                    return token.Value<long>();
                case JTokenType.Float:
                    return token.Value<double>();
                case JTokenType.Boolean:
                    return token.Value<bool>();
                case JTokenType.Null:
                case JTokenType.Undefined:
                    return null;
                default:
                    // JToken.Parse reads date-like strings as dates by default, so they come back
                    // reformatted. MiniJSON returns the text unchanged.
                    return token.Value<string>();
            }
        }
    }
}

namespace Facebook.MiniJSON
{
    public static class Json
    {
        public static object Deserialize(string json) => MiniJsonStandIn.MiniJsonCore.Deserialize(json);
        public static string Serialize(object obj) => MiniJsonStandIn.MiniJsonCore.Serialize(obj);
    }
}

namespace FacebookMiniJSON
{
    public static class Json
    {
        public static object Deserialize(string json) => MiniJsonStandIn.MiniJsonCore.Deserialize(json);
        public static string Serialize(object obj) => MiniJsonStandIn.MiniJsonCore.Serialize(obj);
    }
}

namespace SwrveUnityMiniJSON
{
    public static class Json
    {
        public static object Deserialize(string json) => MiniJsonStandIn.MiniJsonCore.Deserialize(json);
        public static string Serialize(object obj) => MiniJsonStandIn.MiniJsonCore.Serialize(obj);
    }
}
