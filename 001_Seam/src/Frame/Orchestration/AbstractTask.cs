/*
 * Base class for orchestration tasks. Execute gives each run a fresh GUID, leaves a log breadcrumb
 * and fires a start signal on the injected bus. Complete fires a completed signal with the same
 * GUID and a duration, then raises Completed. Complete reuses the GUID set by the most recent
 * Execute, so base.Execute has to run first for the two signals to pair up.
 */
using System;
using Frame.Analytics;
using Frame.Logger;
using Zenject;

namespace Frame.Orchestration
{
    public abstract class AbstractTask : ITask
    {
        public string Name { get; set; }

        [Inject] protected SignalBus _bus;
        
        [Inject] private IOrchestrator _orchestrator;

        string taskGUID;
        
        /// <summary>
        /// Starts with an empty handler, so the Invoke in Complete works when nothing has
        /// subscribed.
        /// </summary>
        public event Action<ITask> Completed = (a) => { };
        public virtual void Execute()
        {
            taskGUID = Guid.NewGuid().ToString();
            
            RalteroLog.LeaveBreadcrumbTrail(Name);
            _bus.Fire(new TaskStartedSignal() { Name = Name, GUID = taskGUID });
        }

        /// <summary>
        /// Reports a duration of 0.
        /// </summary>
        protected virtual void Complete() { Complete(0); }

        protected virtual void Complete(int executionTime = 0)
        {
            
            RalteroLog.LeaveBreadcrumbTrail(Name);
            _bus.Fire(new TaskCompletedSignal() { Name = Name, Duration = executionTime, GUID = taskGUID});
            Completed.Invoke(this);
        }
    }
}
