/*
 * Registers a bundle-loading task under the name "LoadBundle", with the bundle id as its first
 * parameter. When a load fails it logs a handled exception and shows the bad-network info with
 * Execute as the retry action.
 */
using System;
using Frame.BadNetwork;
using Frame.Logger;
using Frame.Orchestration;
using Frame.Orchestration.Serializable;
using Frame.ScreenManagement;
using Zenject;

namespace Frame.AssetLoading
{
    [Task("LoadBundle", "Frame.AssetLoading")]
    [Parameter("Bundle ID", typeof(string), Index = 1)]
    public class LoadBundleDuringInfoScreenTask : BaseAbortableLoadBundleTask
    {
        private readonly IBadNetworkService _badNetworkService;
        private const string ErrorMessage = "Error downloading assets. ";

        public LoadBundleDuringInfoScreenTask(
            IAssetLoadingService assetService,
            IInfoLoadingService infoService,
            string bundleId,
            IBadNetworkService badNetworkService) :
            base(assetService, infoService, bundleId)
        {
            _badNetworkService = badNetworkService;
        }

        protected override void OnError(string error)
        {
            base.OnError(error);
            RalteroLog.LogHandledException(new LoadBundleDuringInfoScreenTaskException(_bundleId, error));
            // Execute restarts the whole load and marks the request as pending again; the task
            // stays open until a retry succeeds or it is aborted.
            _badNetworkService.ShowBadNetworkInfo(Execute, ErrorMessage);
        }
    }

    public class LoadBundleDuringInfoScreenTaskException : Exception
    {
        /// <summary>
        /// The message reads "LoadBundleDuringInfoScreenTaskException:&lt;bundleId&gt; ERROR:
        /// &lt;error&gt;".
        /// </summary>
        public LoadBundleDuringInfoScreenTaskException(string bundleId, string error) : base(
            $"{nameof(LoadBundleDuringInfoScreenTaskException)}:{bundleId} ERROR: {error}")
        {
        }
    }
}
