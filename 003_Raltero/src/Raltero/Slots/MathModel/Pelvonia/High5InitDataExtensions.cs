using System.Collections.Generic;
using Raltero.Slots.Services.SpinService.Parsers;

namespace Raltero.Slots.MathModel.Pelvonia
{
    /// <summary>
    /// Reads typed values out of the raw init dictionary; each call forwards to ParserTypes, so a
    /// missing key gives default(T) or an empty list.
    /// </summary>
    public static class High5InitDataExtensions
    {
        public static T Basic<T>(this Dictionary<string, object> data, string id)
        {
            return ParserTypes.Basic<T>(data, id);
        }

        public static List<T> List<T>(this Dictionary<string, object> data, string id)
        {
            return ParserTypes.List<T>(data, id);
        }

        public static List<List<T>> ListList<T>(this Dictionary<string, object> data, string id)
        {
            return ParserTypes.ListList<T>(data, id);
        }
    }
}
