/*
 * State machine over string states and triggers. It records the location, destination and payload
 * of the latest Fire before passing the trigger on, so code that reacts to the transition can read
 * them from the Last properties.
 */
using System.Collections.Generic;
using Stateless;

namespace Frame.Orchestration
{
    public class AppOrchestrator : StateMachine<string, string>, IOrchestrator
    {
        public string LastLocation { get; private set; }
        public string LastDestination { get; private set; }

        public Dictionary<string, object> LastPayload { get; private set; }

        public AppOrchestrator(string initialSate) : base(initialSate)
        {
        }

        // CAREFUL, the arguments can be null 
        public void Fire(string trigger, string location = "", string destination = "", Dictionary<string, object> payload = null)
        {
            // These are stored before the trigger fires, so transition handlers already see the
            // new values.
            LastLocation = location;
            LastPayload = payload;
            LastDestination = destination;
            base.Fire(trigger);
        }

        /// <summary>
        /// Exposes the machine's current state through IOrchestrator.
        /// </summary>
        string IOrchestrator.State => State;
    }
}
