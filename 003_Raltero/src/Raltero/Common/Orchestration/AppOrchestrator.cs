/*
 * Wraps a Frame orchestrator and fires app triggers on it by their enum name. It exposes the inner
 * LastLocation and records the trigger point of each Fire.
 */
using System.Collections.Generic;

namespace Raltero.Common.Orchestration
{
    public class AppOrchestrator : IOrchestrator
    {
        private Frame.Orchestration.IOrchestrator _orchestrator;

        public string LastLocation => _orchestrator.LastLocation;

        public string TriggerPoint { get; private set; }

        public AppOrchestrator(Frame.Orchestration.IOrchestrator orchestrator)
        {
            _orchestrator = orchestrator;
        }

        public void Fire(AppTrigger trigger, string location = "", string destination = "", Dictionary<string, object> payload = null, string triggerPoint = "")
        {
            // A caller asking for LOAD_DASHBOARD is always sent on as LOAD_DASHBOARD_INTERNAL.
            if(trigger == AppTrigger.LOAD_DASHBOARD)
            {
                trigger = AppTrigger.LOAD_DASHBOARD_INTERNAL;
            }
            _orchestrator.Fire(trigger.ToString(), location, destination, payload);
            // This is set after the inner Fire returns, so while that call runs TriggerPoint still
            // holds the previous value.
            TriggerPoint = triggerPoint;
        }
    }
}
