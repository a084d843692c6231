/*
 * An orchestration task fetches the user's inventory as one timed step, plus a crash-analytics
 * flow tag for inventory. Execute fails at once when the device reports no network. Otherwise it
 * runs the base timing and calls the inventory service, completing on success and raising
 * OnTaskFail on error. Abort ends the task through the normal completion path.
 */
using Frame.Logger;
using Frame.Logger.CrashAnalytics;
using Frame.Orchestration;
using Frame.Orchestration.Serializable;
using System;
using UnityEngine;

namespace Frame.Inventory
{
    public static class InventoryCrashAnalyticsFlow
    {
        public static readonly CrashAnalyticsFlow INVENTORY = new CrashAnalyticsFlow("INVENTORY");
    }

    [Task("FetchInventory", "Frame.Inventory")]
    public class FetchInventoryTask : TimedAbstractTask, IAbortable
    {
        /// <summary>
        /// On failure this is the only signal; Complete is not called, so the listener decides what
        /// happens next.
        /// </summary>
        public Action<ITask> OnTaskFail;

        private IInventoryService _inventoryService;

        public FetchInventoryTask(IInventoryService inventoryService)
        {
            _inventoryService = inventoryService;
        }

        public override void Execute()
        {
            // Checked before base.Execute, so an offline failure returns without running the base
            // step.
            var isInternetReachable = Application.internetReachability != NetworkReachability.NotReachable;

            if (!isInternetReachable)
            {
                FetchInventoryFail();
                return;
            }
            
            base.Execute();

            _inventoryService.GetInventory(inv =>
            {
                Complete();
            }, () =>
            {
                FetchInventoryFail();
            });
        }

        public void Abort()
        {
            // An aborted task reports completion rather than failure.
            Complete();
        }

        private void FetchInventoryFail()
        {
            OnTaskFail?.Invoke(this);
        }
    }
}
