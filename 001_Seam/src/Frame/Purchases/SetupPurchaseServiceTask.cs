/*
 * Orchestration task that sets up the injected purchase service. With no internet reachability it
 * raises OnTaskFail and starts nothing. Otherwise it runs base.Execute and passes Complete to
 * Setup as the completion callback, together with a pending-purchase handler that subclasses can
 * override. Aborting also reports completion.
 */
using System;
using Frame.Orchestration;
using Frame.Orchestration.Serializable;
using UnityEngine;
using Zenject;

namespace Frame.Purchases
{
    [Task("SetupPurchaseService", "Frame.Purchases")]
    public class SetupPurchaseServiceTask : TimedAbstractTask, IAbortable
    {
        private IPurchaseService _purchaseService;
        public Action<ITask> OnTaskFail;

        [Inject]
        private void Init(IPurchaseService purchaseService)
        {
            _purchaseService = purchaseService;
        }

        public override void Execute()
        {
            // On this path neither base.Execute nor Setup runs, and Complete is not called; only
            // OnTaskFail subscribers learn of the outcome.
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                SetupPurchaseServiceFail();
                return;
            }

            base.Execute();
            _purchaseService.Setup(Complete, DefaultPendingPurchaseCallback);
        }

        /// <summary>
        /// An abort is reported as a normal completion, not as a failure.
        /// </summary>
        public void Abort()
        {
            Complete();
        }

        private void SetupPurchaseServiceFail()
        {
            OnTaskFail?.Invoke(this);
        }

        /// <summary>
        /// Empty by default, so pending purchases reported during setup are ignored unless a
        /// subclass overrides this.
        /// </summary>
        protected virtual void DefaultPendingPurchaseCallback(PurchaseStatusInfo purchaseStatusInfo)
        {

        }
    }
}
