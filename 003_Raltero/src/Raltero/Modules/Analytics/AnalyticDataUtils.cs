/*
 * Merges any number of string-keyed dictionaries into one new dictionary, in argument order.
 */
using System.Collections.Generic;
using System.Linq;

namespace Raltero.Modules.Analytics
{
    public static class AnalyticDataUtils
    {
        /// <summary>
        /// Each pass rebuilds the result with ToDictionary, so a key found in two inputs throws
        /// ArgumentException. With no arguments the result is an empty dictionary.
        /// </summary>
        public static Dictionary<string, object> ConcatData(params Dictionary<string, object>[] dictionaries)
        {
            var concatenated = new Dictionary<string, object>();

            foreach (var dictionary in dictionaries)
            {
                concatenated = concatenated.Concat(dictionary).ToDictionary(x => x.Key, x => x.Value);
            }

            return concatenated;
        }
    }
}
