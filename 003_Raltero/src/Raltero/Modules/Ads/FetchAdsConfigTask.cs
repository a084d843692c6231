/*
 * Startup task that fetches the ads data model, then initializes ads and marks itself complete. An
 * exception thrown while starting is logged, and the task still completes, so the surrounding
 * orchestration moves on.
 */
using Frame.Logger;
using Frame.Orchestration;
using Raltero.Modules.Ads.Constants;
using Raltero.Modules.Games;
using Zenject;

namespace Raltero.Modules.Ads
{
    public class FetchAdsConfigTask : TimedAbstractTask, IAbortable
    {
        [Inject] private IAdsService _adsService;
        public override void Execute()
        {
            try
            {
                base.Execute();
                RalteroLog.AdsLog("FetchAdsConfigTask::Execute");
                // Complete is reached only inside this callback, so the task stays pending until
                // the fetch reports back or Abort is called.
                _adsService.FetchAdsDataModel(result =>
                {
                    _adsService.InitAds("dummyUserIdNotCurrentlyUsed");
                    Complete();
                });
            }
            catch (System.Exception ex)
            {
                RalteroLog.LogHandledException(ex);
                Complete();
            }
        }

        public void Abort()
        {
            Complete();
        }
    }
}
