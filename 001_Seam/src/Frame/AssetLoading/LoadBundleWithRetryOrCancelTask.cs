/*
 * A bundle-loading task that, when a load fails, logs a handled exception and asks the user
 * through a yes/no dialog. Retry runs Execute again, and Cancel aborts the IAbortable given at
 * construction.
 */
using System;
using Frame.Logger;
using Frame.Orchestration;
using Frame.ScreenManagement;

namespace Frame.AssetLoading
{
    public class LoadBundleWithRetryOrCancelTask : BaseAbortableLoadBundleTask
    {
        /// <summary>
        /// If this is the task itself, Cancel completes it at once, because OnError has already
        /// cleared the pending flag.
        /// </summary>
        private readonly IAbortable _abortOnFailure;
        private readonly IPopupService _popupService;

        public LoadBundleWithRetryOrCancelTask(IAssetLoadingService assetService, IPopupService popupService,
            string bundleId, IAbortable abortOnFailure, IInfoLoadingService infoService) : base(
            assetService, infoService, bundleId)
        {
            _popupService = popupService;
            _abortOnFailure = abortOnFailure;
        }

        protected override void OnError(string error)
        {
            base.OnError(error);
            RalteroLog.LogHandledException(new LoadBundleWithRetryOrCancelTaskException(_bundleId));
            _popupService.ShowYesNoDialog("We hit a snag!", "We're experiencing troubles downloading some assets", "Retry",
                "Cancel", Execute, _abortOnFailure.Abort);
        }
    }

    public class LoadBundleWithRetryOrCancelTaskException : Exception
    {
        /// <summary>
        /// The message holds only the type name and bundle id; the error text is not included.
        /// </summary>
        public LoadBundleWithRetryOrCancelTaskException(string bundleId) : base($"{nameof(LoadBundleWithRetryOrCancelTaskException)}:{bundleId}")
        {
        }
    }
}
