/*
 * Three string wrappers that tag AnalyticEvent with its class, type and verb. Each value is set
 * once in the constructor and cannot change afterwards. Only AnalyticEventClass offers predefined
 * shared instances; callers build type and verb values from any string. None of the classes
 * overrides Equals, so comparing two instances compares references, not their strings.
 */
namespace com.norvedor.videobingo
{
    public class AnalyticEventType
    {
        public string Value { get; private set; }

        public AnalyticEventType(string type)
        {
            Value = type;
        }
    }

    public class AnalyticEventVerb
    {
        public string Value { get; private set; }
        public AnalyticEventVerb(string verb)
        {
            Value = verb;
        }
    }
    
    public class AnalyticEventClass
    {
        public string Value { get; private set; }
        public AnalyticEventClass(string eventClass)
        {
            Value = eventClass;
        }

        public static readonly AnalyticEventClass Application = new AnalyticEventClass("Application");
        public static readonly AnalyticEventClass Error = new AnalyticEventClass("Error");
        public static readonly AnalyticEventClass Purchase = new AnalyticEventClass("Purchase");
        public static readonly AnalyticEventClass Login = new AnalyticEventClass("Login");
        public static readonly AnalyticEventClass Game = new AnalyticEventClass("Game");
        public static readonly AnalyticEventClass Announcement = new AnalyticEventClass("Announcement");
        /// <summary>
        /// Unlike the other presets, the field name differs from its value, which is "BINGO".
        /// </summary>
        public static readonly AnalyticEventClass CTWO_VB_Class = new AnalyticEventClass("BINGO");
    }
}
