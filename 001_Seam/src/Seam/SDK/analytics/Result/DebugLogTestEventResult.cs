/*
 * Result given to the debugLogTestEvent callback, carrying only the SeamResponse the client sets.
 */
using Seam.SDK.Core;
using Seam.SDK.analytics.Path;
using Seam.SDK.analytics.Model;

namespace Seam.SDK.analytics.Result
{
    public class DebugLogTestEventResult : SeamBaseResult
	{
		public DebugLogTestEventResult():base(){}
	}
}
