/*
 * Fires a named trigger with an optional location, destination and payload, and exposes State plus
 * the last location, destination and payload.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Frame.Orchestration
{
    public interface IOrchestrator
    {
        void Fire(string trigger, string location = "", string destination = "", Dictionary<string, object> payload = null);
        string State { get; }
        string LastLocation { get; }
        string LastDestination { get; }
        Dictionary<string, object> LastPayload { get; } 
    }
}
