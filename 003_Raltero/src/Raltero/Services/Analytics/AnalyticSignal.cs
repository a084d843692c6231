/*
 * Analytics event with a group, an optional code and subcode, and a data bag that is never null
 * because a missing dictionary is replaced with an empty one; the fields are readonly but the
 * dictionary stays mutable.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Raltero.Services.Analytics {
    public class AnalyticSignal {
        public readonly string EventGroup;
        public readonly string EventCode;
        public readonly string EventSubcode;
        public readonly Dictionary<string, object> Data;

        public AnalyticSignal( string eventGroup, string eventCode = null, string eventSubcode = null,
                               Dictionary<string, object> data = null, bool requireLocation = false) {
            EventGroup      = eventGroup;
            EventCode       = eventCode;
            EventSubcode    = eventSubcode;
            Data            = data ?? new Dictionary<string, object>();
        }

        /// <summary>
        /// Builds a label such as "Login-Start-Ok [[user, 5] ]": null parts and their dashes are
        /// skipped, each data entry prints as a bracketed key-value pair joined by semicolons, and
        /// empty data gives "Login [ ]".
        /// </summary>
        public override string ToString() {
            var sb = new StringBuilder();
            sb.Append(EventGroup);
            if (EventCode != null) {
                sb.Append("-");
                sb.Append(EventCode);
            }
            if (EventSubcode != null) {
                sb.Append("-");
                sb.Append(EventSubcode);
            }
            sb.Append(" [");
            sb.Append(string.Join(";", Data));
            sb.Append(" ]");
            return sb.ToString();
        }
    }
}
