/*
 * Wraps a single string that ToString returns as is; a default instance of the struct returns
 * null.
 */
namespace Frame.Logger.CrashAnalytics
{
    public struct CrashAnalyticsFlow
    {
        private readonly string _value;

        public CrashAnalyticsFlow(string value)
        {
            _value = value;
        }

        public override string ToString()
        {
            return _value;
        }
    }
}
