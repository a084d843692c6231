/*
 * Fire needs only a trigger; location, destination and triggerPoint default to empty strings and
 * payload defaults to null. The last location and trigger point can be read back.
 */
using System.Collections.Generic;

namespace Raltero.Common.Orchestration
{
    public interface IOrchestrator
    {
	    void		Fire (AppTrigger trigger, string location = "", string destination = "", Dictionary<string, object> payload = null, string triggerPoint = "");

        string      LastLocation { get; }
        string      TriggerPoint { get; }
    }
}
