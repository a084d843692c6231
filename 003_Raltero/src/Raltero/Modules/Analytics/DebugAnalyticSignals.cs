/*
 * Two analytic signals that differ only in their second base argument, SUCCESS or FAIL. Each
 * passes optional data straight to AnalyticSignal.
 */
using System.Collections.Generic;
using Frame.Analytics;

namespace Raltero.Modules.Analytics
{
    public class DebugSuccessAnalyticSignal : AnalyticSignal
    {
        /// <summary>
        /// Data defaults to null and is passed on unchanged. The other base arguments are fixed and
        /// the same in both classes apart from SUCCESS.
        /// </summary>
        public DebugSuccessAnalyticSignal(Dictionary<string, object> data = null) :
            base("ENGINEERING", "SUCCESS", "", data, false)
        {
            // Blank
        }
    }

    public class DebugFailAnalyticSignal : AnalyticSignal
    {
        public DebugFailAnalyticSignal(Dictionary<string, object> data = null) :
            base("ENGINEERING", "FAIL", "", data, false)
        {
            // Blank
        }
    }
}
