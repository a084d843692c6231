/*
 * Connects a WatchAndEarnView to the rewarded-video service for one fixed placement. On
 * registration it tells the view whether ads are enabled and gives it an availability check. It
 * subscribes to availability signals to raise an analytics signal, then fires an availability
 * signal itself if an ad is already loaded. A view request waits one second and shows the ad. The
 * service's reward, failure and no-reward callbacks are routed back to view methods, and the
 * reward path adds a further one-second delay before the popup.
 */
using System;
using System.Collections;
using Frame.Analytics;
using Frame.Sound;
using Raltero.Modules.Ads;
using Raltero.Modules.Analytics;
using UniRx;
using UnityEngine;
using Zenject;

namespace Raltero.Modules.WatchAndEarn
{
    public class WatchAndEarnPresenter : Presenter<WatchAndEarnView>
    {
        /// <summary>
        /// Starts as a generic source tag and is overwritten by each RequestAd. Both the ad call
        /// and the availability analytic report the latest value.
        /// </summary>
        private string _triggerFrom = "watchandearn";
        private IAdsDataModel _adsDataModel;
        private IAdsRewardedVideoService _adsRewardedVideoService;
        private SignalBus _signalBus;
        private readonly CompositeDisposable _disposables = new CompositeDisposable();
        private const string _placementName = "Bonus_Theater_Seam";

        [Inject]
        private void Init(IAdsRewardedVideoService adsRewardedVideoService, SignalBus signalBus, IAdsDataModel adsDataModel)
        {
            _adsRewardedVideoService = adsRewardedVideoService;
            _signalBus = signalBus;
            _adsDataModel = adsDataModel;
        }

        public override void RegisterView(WatchAndEarnView view)
        {
            base.RegisterView(view);

            // Ads count as enabled only when both the global flag and the rewarded-video flag are
            // set.
            view.IsAdsEnabled = _adsDataModel.AdsEnabled && _adsDataModel.RewardVideoEnabled;
            view.OnAdRequested += RequestAd;
            view.IsRewardIdAvailable = IsRewardIdAvailable;

            // Subscribing before the initial check lets the signal fired by that check also
            // produce the availability analytic.
            SubscribeToAvailableSignalToFireAvailableAnalytic();
            InitialCheckForAdAlreadyAvailable();
        }

        private bool IsRewardIdAvailable()
        {
            // False when the placement is not in the data model; otherwise the placement decides.
            return _adsDataModel.Placements.TryGetValue(_placementName, out var placement) &&
                placement.isRewardIdAvailable();
        }
        
        private void SubscribeToAvailableSignalToFireAvailableAnalytic()
        {
            _signalBus.GetStream<AdsRewardedVideoAvailableSignal>().Subscribe((AdsRewardedVideoAvailableSignal signal) =>
            {
                if (!signal.Available)
                {
                    return;
                }
                // A signal without a placement name is treated as applying to every placement, so
                // it counts for this one too.
                if (string.IsNullOrEmpty(signal.OptionalPlacementName) ||
                    signal.OptionalPlacementName == _placementName)
                {
                    _signalBus.Fire(new AdsAvailableAnalyticSignal()
                    {
                        FromWhere = _placementName,
                        UIElement = _triggerFrom
                    });
                }
            }).AddTo(_disposables);
        }

        /// <summary>
        /// Covers an ad that became available before this presenter subscribed. It re-fires the
        /// signal for this placement so listeners update.
        /// </summary>
        private void InitialCheckForAdAlreadyAvailable()
        {
            if (_adsRewardedVideoService.IsAdAvailableForPlacementName(_placementName))
            {
                _signalBus.Fire(new AdsRewardedVideoAvailableSignal()
                {
                    Available = true,
                    OptionalPlacementName = _placementName,
                });
            }
        }

        private void RequestAd(string fromWhere)
        {
            _triggerFrom = fromWhere;
            // Runs the delayed show as a coroutine through UniRx; the returned subscription is not
            // kept.
            Observable.FromCoroutine(ShowRewardVideoAd).Subscribe();            
        }

        IEnumerator ShowRewardVideoAd()
        {
            yield return new WaitForSeconds(1);
            _adsRewardedVideoService.ShowRewardVideoAd(_placementName, _triggerFrom, ShowReward, ShowFail, AdClosedButNoReward);

        }

        private void ShowFail(string errorMessage)
        {
            view.ShowAdNotAvailableNow();
        }
        
        /// <summary>
        /// The service passes the amount as a string, and it is parsed to a long before the delayed
        /// popup.
        /// </summary>
        void ShowReward(string amount)
        {
            long tokens = 1000;
            Int64.TryParse(amount, out tokens);
            Observable.FromCoroutine(() => DoAdAwardingFXAndPopUp(tokens)).Subscribe();
        }

        IEnumerator DoAdAwardingFXAndPopUp(long tokens)
        {
            yield return new WaitForSeconds(1);
            // The second argument tells the view whether to offer another ad in the reward popup.
            view.ShowReward(tokens, _adsRewardedVideoService.IsAdAvailableForPlacementName(_placementName));
        }
        
        void AdClosedButNoReward()
        {
            view.AdClosedButNoReward();
        }

        /// <summary>
        /// Disposes the signal subscriptions and the base presenter, then detaches from the view's
        /// request event.
        /// </summary>
        public override void Dispose()
        {
            _disposables.Dispose();
            base.Dispose();
            view.OnAdRequested -= RequestAd;
        }
    }
}
