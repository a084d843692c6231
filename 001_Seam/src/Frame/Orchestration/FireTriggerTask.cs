/*
 * Task that forwards one named trigger, with optional location, destination and payload, to the
 * orchestrator, logs it and completes synchronously; aborting it logs a handled exception and
 * completes.
 */
using System.Collections.Generic;
using Frame.Logger;

namespace Frame.Orchestration
{
    public class FireTriggerTask : TimedAbstractTask, IAbortable
    {
        private readonly IOrchestrator _orchestrator;
        private readonly string _trigger;
        private readonly string _location;
        private readonly string _destination;
        private readonly Dictionary<string, object> _payload;

        /// <summary>
        /// Location and destination default to empty strings and payload to null, and all are
        /// passed to Fire unchanged.
        /// </summary>
        public FireTriggerTask(IOrchestrator orchestrator, string trigger, string location = "", string destination = "", Dictionary<string, object> payload = null)
        {
            _orchestrator = orchestrator;
            _trigger = trigger;
            _location = location;
            _destination = destination;
            _payload = payload;
        }

        public override void Execute()
        {
            // Starts the timer so that Complete records how long the Fire call took.
            base.Execute();
            RalteroLog.LogDebug("FIRE ORCHESTRATOR TRIGGER TASK:  Trigger: " + _trigger + " || Current location: " +
                            _location + " || Destination:  " + _destination + " ");
            _orchestrator.Fire(_trigger, _location, _destination, _payload);
            Complete();
        }

        public void Abort()
        {
            // Completes without firing and reports a FireTriggerTaskException to the log.
            RalteroLog.LogHandledException(new FireTriggerTaskException());
            Complete();
        }
    }

    public class FireTriggerTaskException : System.Exception
    {
        
    }
}
