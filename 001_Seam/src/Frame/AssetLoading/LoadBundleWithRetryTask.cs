/*
 * A bundle-loading task whose failure shows a one-button dialog. RETRY runs Execute again, so the
 * task completes only after a later successful load or an outside Abort.
 */
using System;
using Frame.Logger;
using Frame.Orchestration;
using Frame.ScreenManagement;

namespace Frame.AssetLoading
{
    public class LoadBundleWithRetryTask : BaseAbortableLoadBundleTask
    {
        private readonly IPopupService _popupService;

        public LoadBundleWithRetryTask(IAssetLoadingService assetService, IPopupService popupService, IInfoLoadingService infoService, string bundleId) :
            base(assetService, infoService, bundleId)
        {
            _popupService = popupService;
        }

        protected override void OnError(string error)
        {
            base.OnError(error);
            RalteroLog.LogHandledException(new LoadBundleWithRetryTaskException(_bundleId));
            _popupService.ShowMessageDialog("We hit a snag!", "We're experiencing troubles downloading some assets",
                "RETRY", Execute);
        }
    }

    public class LoadBundleWithRetryTaskException : Exception
    {
        /// <summary>
        /// The message is the type name and bundle id, e.g. "LoadBundleWithRetryTaskException:ui".
        /// </summary>
        public LoadBundleWithRetryTaskException(string bundleId) : base($"{nameof(LoadBundleWithRetryTaskException)}:{bundleId}")
        {
        }
    }
}
