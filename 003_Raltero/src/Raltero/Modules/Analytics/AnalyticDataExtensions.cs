using System.Collections.Generic;

namespace Raltero.Modules.Analytics
{
    public static class AnalyticDataExtensions
    {
        /// <summary>
        /// Extension form of AnalyticDataUtils.ConcatData for an array of data point sets.
        /// </summary>
        public static Dictionary<string, object> ConcatData(this Dictionary<string, object>[] dictionaries)
        {
            return AnalyticDataUtils.ConcatData(dictionaries);
        }
    }
}
