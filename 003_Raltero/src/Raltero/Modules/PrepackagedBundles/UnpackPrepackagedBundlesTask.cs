/*
 * Orchestration task that runs the prepackaged bundle unpacking and completes when the unpack
 * chain calls back, resetting the loading status to IN_PROGRESS on completion.
 */
using Frame.Orchestration;
using Frame.Orchestration.Serializable;
using Frame.ScreenManagement;
using UnityEngine;

namespace Raltero.Modules.PrepackagedBundles
{
    public class UnpackPrepackagedBundlesTask : TimedAbstractTask, IAbortable
    {
        private readonly IPrepackagedBundles _prepackagedBundles;
        private readonly IInfoLoadingService _infoService;

        private bool _bundleRequestedAndPending;
        private bool _aborted;

        public UnpackPrepackagedBundlesTask(IPrepackagedBundles prepackagedBundles, IInfoLoadingService infoService)
        {
            _prepackagedBundles = prepackagedBundles;
            _infoService = infoService;
        }

        /// <summary>
        /// While an unpack is pending, abort only sets the flag, and completion waits for the
        /// unpack callback; otherwise the task completes right away.
        /// </summary>
        public void Abort()
        {
            _aborted = true;
            if (!_bundleRequestedAndPending)
            {
                Complete();
            }
        }

        public override void Execute()
        {
            base.Execute();
            _bundleRequestedAndPending = true;
            _prepackagedBundles.UnPackPrepackagedBundles(Complete);
        }

        protected override void Complete()
        {
            base.Complete();
            _bundleRequestedAndPending = false;
            _infoService.SetLoadingStatus("", LoadingStatus.IN_PROGRESS);
        }
    }
}
