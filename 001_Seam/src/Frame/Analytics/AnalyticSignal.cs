/*
 * An immutable analytics event made of a group, an optional code and subcode, a dictionary of
 * extra data and a flag for whether location is required. GetUniqueId joins the parts that are not
 * null with dashes, ToString adds the data entries to that id, and Build turns positional strings
 * into keyed data.
 */
using System.Collections.Generic;
using System.Text;

namespace Frame.Analytics
{
    public class AnalyticSignal
    {
        public readonly string EventGroup;
        public readonly string EventCode;
        public readonly string EventSubcode;
        public readonly bool RequireLocation;
        public readonly Dictionary<string, object> Data;

        /// <summary>
        /// Data is readonly and the constructor swaps a null argument for an empty dictionary, so
        /// this is true for every instance, even one with no entries.
        /// </summary>
        public bool HasExtraData => Data != null;

        public AnalyticSignal(string eventGroup, string eventCode = null, string eventSubcode = null,
            Dictionary<string, object> data = null, bool requireLocation= false)
        {
            EventGroup = eventGroup;
            EventCode = eventCode;
            EventSubcode = eventSubcode;
            Data = data ?? new Dictionary<string, object>();
            RequireLocation = requireLocation;
        }

        /// <summary>
        /// Null parts are skipped along with their dash, so ("Shop", null, "Open") gives
        /// "Shop-Open", the same id as ("Shop", "Open", null).
        /// </summary>
        public string GetUniqueId()
        {
            var id = new StringBuilder(EventGroup);
            if (EventCode != null)
            {
                id.Append("-");
                id.Append(EventCode);
            }

            if (EventSubcode != null)
            {
                id.Append("-");
                id.Append(EventSubcode);
            }
            return id.ToString();
        }

        public static AnalyticSignal Build(string eventGroup, string eventCode, string eventSubcode,
            params string[] data)
        {
            var dataAsDictionary = new Dictionary<string, object>();
            // Keys follow argument position: Build("g", "c", "s", "a", "b") stores data0 = "a" and
            // data1 = "b".
            for (var i = 0; i < data.Length; i++)
            {
                dataAsDictionary.Add("data" + i, data[i]);
            }

            return new AnalyticSignal(eventGroup, eventCode, eventSubcode, dataAsDictionary);
        }

        public override string ToString()
        {
            var id = new StringBuilder();
            id.Append(EventGroup);
            if (EventCode != null)
            {
                id.Append("-");
                id.Append(EventCode);
            }

            if (EventSubcode != null)
            {
                id.Append("-");
                id.Append(EventSubcode);
            }

            id.Append(" [");
            // string.Join formats each KeyValuePair as "[key, value]" and separates them with
            // semicolons, e.g. "g-c [[data0, a];[data1, b] ]".
            id.Append(string.Join(";", Data));
            id.Append(" ]");
            return id.ToString();
        }
    }
}
