/*
 * A timed, abortable task that loads one bundle through the asset service and reports download
 * percentage through the info service. Execute requests the load; success calls Complete, and
 * failure goes to OnError, which subclasses extend with their own recovery. Abort completes the
 * task at once when no request is pending, and otherwise waits for the request to succeed or fail.
 * Complete unloads the bundle if the task was aborted while the request was pending, then clears
 * the loading status text.
 */
using Frame.Logger;
using Frame.Orchestration;
using Frame.ScreenManagement;

namespace Frame.AssetLoading
{
    public abstract class BaseAbortableLoadBundleTask : TimedAbstractTask, IAbortable
    {
        private readonly IAssetLoadingService _assetService;
        private readonly IInfoLoadingService _infoService;
        protected readonly string _bundleId;
        /// <summary>
        /// Set by Execute and cleared when the request fails or the task completes; Abort and
        /// Complete read it to tell whether a load is still in flight.
        /// </summary>
        private bool _bundleRequestedAndPending;
        private bool _aborted;

        public BaseAbortableLoadBundleTask(IAssetLoadingService assetService, IInfoLoadingService infoService,
            string bundleId)
        {
            _assetService = assetService;
            _bundleId = bundleId;
            _infoService = infoService;
        }

        public void Abort()
        {
            _aborted = true;
            // With no pending request, aborting finishes the task at once; otherwise it finishes
            // when the load succeeds or fails.
            if (!_bundleRequestedAndPending)
            {
                Complete();
            }
        }

        public override void Execute()
        {
            base.Execute();
            // Set before LoadBundle so that a callback which runs inside that call already sees
            // the request as pending.
            _bundleRequestedAndPending = true;
            _aborted = false;
            _assetService.LoadBundle(_bundleId, Complete, OnLoadFailed, OnProgression);
        }

        private void OnLoadFailed(string error)
        {
            // A load that fails after Abort finishes the task, as Abort waits for it; no retry is
            // offered then.
            if (_aborted)
            {
                _bundleRequestedAndPending = false;
                Complete();
                return;
            }
            OnError(error);
        }

        protected virtual void OnError(string error)
        {
            // Clearing the flag lets a later Abort complete the task at once, while Execute, which
            // subclasses pass as their retry action, sets it again.
            _bundleRequestedAndPending = false;
        }

        protected void OnProgression(float downloadProgress)
        {
            // The percentage is truncated, so a progress of 0.456 shows "Downloading assets: 45%".
            _infoService.SetLoadingStatus($"Downloading assets: {(int) (downloadProgress * 100)}%",
                LoadingStatus.IN_PROGRESS);
        }

        protected override void Complete()
        {
            base.Complete();
            // Only a success callback that arrives after Abort reaches this branch with both flags
            // set, so that bundle is released instead of kept; a failure after Abort clears the
            // flag first and skips the unload.
            if (_aborted && _bundleRequestedAndPending)
            {
                _assetService.UnloadBundle(_bundleId, false);
            }
            else if (_bundleRequestedAndPending)
            {
                RalteroLog.LogDebug("Bundle " + _bundleId + " loaded in " + LastExecutionMiliseconds + " ms");
            }
            _bundleRequestedAndPending = false;
            // An empty text clears the progress message shown by OnProgression.
            _infoService.SetLoadingStatus("", LoadingStatus.IN_PROGRESS);
        }
    }
}
