using System;
using System.Collections;
using Frame.AssetLoading;
using Frame.AudioManager;
using Frame.Authentication;
using Frame.RalteroEvent;
using Frame.Logger;
using Frame.Networking;
using Frame.Orchestration;
using Frame.ScreenManagement;
using Frame.Service;
using Raltero.Games.Integrations.Ads.RALTEROGlobals.Scripts;
using Raltero.Modules.Ads.Constants;
using Raltero.Modules.Analytics;
using RALTERO.Modules.Toasts.Scripts.Presentation;
using Raltero.Modules.Games;
using Modules.Game.Scripts.App;
using Seam.SDK;
using Seam.SDK.ads;
using Seam.SDK.ads.Path;
using UnityEngine;
using Zenject;
using UniRx;

namespace Raltero.Modules.Ads
{
#pragma warning disable CS0618 // Type or member is obsolete
    /// <summary>
    /// Runs one rewarded ad at a time. The reward is claimed only after both the rewarded and the
    /// closed events have arrived, in either order, and only when the placement holds a reward id.
    /// </summary>
    public class AdsRewardedVideoService : Frame.FeatureConfig.Feature, IAdsRewardedVideoService
    {
        #region Injected
        private readonly IAdsDataModel _adsDataModel;
        private readonly SeamAds _seamAdsProxy;
        private readonly IAuthenticationService _authenticationService;
        private readonly IAudioManagerService _audioManagerService;
        private readonly IGameReconnectDialogService _reconnectDialogService;
        private readonly IAssetLoadingService _assetService;
        private readonly IScreenManager _screenManager;
        private readonly SignalBus _signalBus;
        private readonly IGameActivationModel _gameActivationModel;

        private IAdsIronSourceWrapper _ironSourceWrapper;
        #endregion

        /// <summary>
        /// These two flags are cleared in ShowRewardVideoAd and set by the SDK events; whichever
        /// event arrives second starts the award.
        /// </summary>
        private bool _adClosedHasFired;
        private bool _adRewardedHasFired;
        private bool _wasAudioMutedBeforeAdPlay;
        private string _currentPlacementName = null;
        private string _currentUiElement = null;

        public event Action<bool, Placement> OnPlacementAvailabilityChangedEvent;
        /// <summary>
        /// Replaced on every ShowRewardVideoAd call, so callbacks that fire late from an earlier ad
        /// reach the handlers of the current one.
        /// </summary>
        public Action<string> OnClaimRewardSuccess { get; private set; }
        public Action<string> OnAdFailed { get; private set; }
        public Action OnClosedButNoReward { get; private set; }

        private string FromWhere => _gameActivationModel.GameId;

        #region Constructors
        public AdsRewardedVideoService(IAudioManagerService audioManagerService, IAuthenticationService authenticationService, IAdsDataModel adsDataModel, IGameReconnectDialogService reconnectDialogService, IScreenManager screenManager,
            IAssetLoadingService assetService, SeamEnvironment environment, Seam.SDK.Core.SeamOptions options, SignalBus signalBus, IGameActivationModel gameActivationModel)
        {
            _audioManagerService = audioManagerService;
            _authenticationService = authenticationService;
            _adsDataModel = adsDataModel;
            _reconnectDialogService = reconnectDialogService;
            _screenManager = screenManager;
            _assetService = assetService;
            // The ads backend client is built once, from environment credentials and options, and
            // holds no session; every call passes the current session token separately.
            _seamAdsProxy = SeamAdsClient.Builder().Build(environment.region, environment.stage, environment.endPoint, environment.appId, environment.appSecret, environment.userSecret, options);
            _signalBus = signalBus;
            _gameActivationModel = gameActivationModel;
        }
        #endregion

        #region IAdsRewardedVideoService interface
        /// <summary>
        /// Must be called before any SDK event arrives or any availability check runs, because
        /// those paths dereference the wrapper.
        /// </summary>
        public void Start(IAdsIronSourceWrapper adsIronSourceWrapper)
        {
            RalteroLog.LeaveBreadcrumbTrail(exceptionClass: "AdsRewardedVideoService", methodname: "Start");
            _ironSourceWrapper = adsIronSourceWrapper;
        }

        public void RewardedVideoAvailabilityChangedEvent(bool available)
        {
            RalteroLog.LeaveBreadcrumbTrail(exceptionClass: "AdsRewardedVideoService", methodname: "RewardedVideoAvailabilityChangedEvent");
            RalteroLog.AdsLog($"AdsRewardedVideoService::RewardedVideoAvailabilityChangedEvent FROM ironsource, available={available}");

            // The stored availability is read back from the SDK, while the signal below forwards
            // the event's own value, so the two can differ.
            _adsDataModel.AdVendorRewardVideoAvailable = _ironSourceWrapper.IsRewardedVideoAvailable();
            RalteroLog.AdsLog($"IronSource.Agent.isRewardedVideoAvailable() = {_adsDataModel.AdVendorRewardVideoAvailable}");

            _signalBus.Fire(new AdsRewardedVideoAvailableSignal { Available = available });
        }

        public void RewardedVideoAdShowFailedEvent(AdsNativeError error)
        {
            RalteroLog.LeaveBreadcrumbTrail(exceptionClass: "AdsRewardedVideoService", methodname: "RewardedVideoAdShowFailedEvent");
            RalteroLog.AdsLog("AdsRewardedVideoService::AdFailedToOpen - _currentPlacementName=" + _currentPlacementName + ", error=" + error.getDescription());

            _signalBus.Fire(new AdsFailedAnalyticSignal { ErrorMessage = error.getDescription(), FromWhere = FromWhere, TriggerSource = _currentUiElement });
            OnAdFailed?.Invoke(error.getDescription());
            
            _adsDataModel.AdVendorRewardVideoAvailable = _ironSourceWrapper.IsRewardedVideoAvailable();
            RalteroLog.AdsLog($"IronSource.Agent.isRewardedVideoAvailable() = {_adsDataModel.AdVendorRewardVideoAvailable}");
            // A failed show may change SDK availability, so it is read again and rebroadcast.
            _signalBus.Fire(new AdsRewardedVideoAvailableSignal { Available = _adsDataModel.AdVendorRewardVideoAvailable });
        }

        // event for when the app pauses and goes to the background, useful for fullscreen ads
        // where user leaves our app
        public void RewardedVideoAdOpenedEvent()
        {
            RalteroLog.LeaveBreadcrumbTrail(exceptionClass: "AdsRewardedVideoService", methodname: "RewardedVideoAdOpenedEvent");
            RalteroLog.AdsLog("AdsRewardedVideoService::AdOpened - _currentPlacementName=" + _currentPlacementName);

            // The mute state is recorded on open so that close restores only what this code
            // changed, and a player who had muted stays muted.
            _wasAudioMutedBeforeAdPlay = _audioManagerService.IsMuted();
            
            // turn music off
            if (!_wasAudioMutedBeforeAdPlay)
            {
                _audioManagerService.Mute(true);
            }
           
            // Send analytic
            _signalBus.Fire(new AdsOpenAnalyticSignal { FromWhere = FromWhere, UIElement = _currentUiElement});
        }

        public void RewardedVideoAdStartedEvent()
        {
            RalteroLog.LeaveBreadcrumbTrail(exceptionClass: "AdsRewardedVideoService", methodname: "RewardedVideoAdStartedEvent");
            RalteroLog.AdsLog("AdsRewardedVideoService::AdStarted - _currentPlacementName=" + _currentPlacementName);
        }

        public void RewardedVideoAdEndedEvent()
        {
            RalteroLog.LeaveBreadcrumbTrail(exceptionClass: "AdsRewardedVideoService", methodname: "RewardedVideoAdEndedEvent");
            RalteroLog.AdsLog("AdsRewardedVideoService::AdEnded - _currentPlacementName=" + _currentPlacementName);
        }

        public void RewardedVideoAdClosedEvent()
        {
            // Set before awarding is decided so that a rewarded event arriving later sees the
            // close and starts the award.
            _adClosedHasFired = true;
            RalteroLog.LeaveBreadcrumbTrail(exceptionClass: "AdsRewardedVideoService", methodname: "RewardedVideoAdClosedEvent");
            RalteroLog.AdsLog("AdsRewardedVideoService::AdClosed - _currentPlacementName=" + _currentPlacementName);
            
            // Send analytics
            _signalBus.Fire(new AdsCloseAnalyticSignal { FromWhere = FromWhere, UIElement = _currentUiElement});

            // Make sure sound gets turned back on, if the player wanted it on when entering the ad
            if (!_wasAudioMutedBeforeAdPlay)
            {
                _audioManagerService.Mute(false);
            }

            if (_adRewardedHasFired)
            {
                // Rewarded already arrived, so this close completes the pair.
                StartAwarding();
            }
            else
            {
                // Rewarded may still arrive after close; the wait gives it 5 seconds before
                // treating the ad as unrewarded.
                Observable.FromCoroutine(() => WaitForAdRewardedAndIfNotThenCallback(OnClosedButNoReward)).Subscribe();
            }
        }


        public void RewardedVideoAdRewardedEvent(AdsNativePlacement placement)
        {
            // Now we have our RewardId from RequestRewardId() (requested back when the Room was Entered)
            // and we have the AdVendor's confirmation that the user completed the Ad at this point.  But
            // because we are not using SSV from Seam, we cannot rely solely on this native event from IronSource,
            // IronSource can come back with a failed event if there is an error notifying Seam of the successful reward,
            // so we need to also check the "finished" flag, which is the result of the ClaimReward API call back
            // from Seam.  We must also never call ClaimReward if IronSource has not called this event back,
            // because there is a chance no result can be claimed in that case, or, if a result does get claimed,
            // the result value would be 0, leading to user confusion.  For that reason both the ClaimReward and
            // this callback must be called, in any order, and then, since a being "finished" must imply "rewarded",
            // it is safe to pop up the notification toast that there was a reward now

            if (placement != null && !string.IsNullOrEmpty(placement.getPlacementName()))
            {
                // Set only for a valid placement name; an invalid event leaves the flag false, so
                // the close timeout later reports no reward.
                _adRewardedHasFired = true;
                RalteroLog.LeaveBreadcrumbTrail(exceptionClass: "AdsRewardedVideoService", methodname: "RewardedVideoAdRewardedEvent");
                var receivedPlacementName = placement.getPlacementName();
                RalteroLog.AdsLog("AdsRewardedVideoService::AdRewarded FROM ironsource clientside for placement: " + receivedPlacementName);

                _signalBus.Fire<AdsRewardAnalyticSignal>(new AdsRewardAnalyticSignal { FromWhere = FromWhere, UIElement = _currentUiElement, EventSubCode = "BEGIN" });

                if (receivedPlacementName != _currentPlacementName)
                {
                    RalteroLog.LogError("AdsRewardedVideoService::RewardedVideoAdRewardedEvent - AwardedPlacementName (" + receivedPlacementName + ") not equal CurrentPlacementName (" + _currentPlacementName + ")!");
                    // The SDK's placement wins, so the claim goes to the placement that was
                    // actually rewarded.
                    _currentPlacementName = receivedPlacementName;
                }

                if (_adClosedHasFired)
                {
                    StartAwarding();
                }
            }
            else // the event failed to return a valid placement
            {
                RalteroLog.AdsLog("AdsRewardedVideoService::AdRewarded FROM ironsource Failure placementId is null");
                _signalBus.Fire<AdsRewardAnalyticSignal>(new AdsRewardAnalyticSignal { FromWhere = FromWhere, UIElement = _currentUiElement, EventSubCode = "FAIL", ErrorMessage = "ironsource Failure placementId is null"});
            }
        }

        private void StartAwarding()
        {
            RalteroLog.AdsLog("AdsRewardedVideoService::StartAwarding placementName: " + _currentPlacementName);
            // An unknown or empty placement name only logs; no success, failure or no-reward
            // callback fires in that case.
            if (!string.IsNullOrEmpty(_currentPlacementName) && _adsDataModel.Placements.ContainsKey(_currentPlacementName))
            {
                var placement = _adsDataModel.Placements[_currentPlacementName];
                ClaimReward(placement);
            }
            else
            {
                RalteroLog.LogError("AdsRewardedVideoService::StartAwarding - Failure placement unknown: " + _currentPlacementName);
            }
        }

        public bool RewardedVideoAvailabilityManualCheck()
        {
            var available = _ironSourceWrapper.IsRewardedVideoAvailable();
            RalteroLog.AdsLog($"AdsRewardedVideoService::RewardedVideoAvailabilityManualCheck is {available}");

            return available;
        }

        public void ShowRewardVideoAd(string _placementName, string uiElement, Action<string> successCallback, Action<string> failCallback, Action noRewardAfterCloseCallback)
        {
            RalteroLog.LeaveBreadcrumbTrail(exceptionClass: "AdsRewardedVideoService", methodname: "ShowRewardVideoAd");
            RalteroLog.AdsLog("AdsRewardedVideoService::ShowRewardVideoAd placementId is " + _placementName);

            // The indexer throws for a placement name missing from the dictionary, before any
            // callbacks or flags are set.
            var placement = _adsDataModel.Placements[_placementName];

            OnClaimRewardSuccess = successCallback;
            OnAdFailed = failCallback;
            OnClosedButNoReward = noRewardAfterCloseCallback;

            // Reset the event-fired flags
            resetEventFiredFlags();

            _currentPlacementName = _placementName;
            _currentUiElement = uiElement;

            // Send analytic
            _signalBus.Fire<AdsTriggerAnalyticSignal>(new AdsTriggerAnalyticSignal { FromWhere = FromWhere, TriggerSource = _placementName, UIElement = uiElement });

            // Without a usable reward id this call also starts a request for one and reports no
            // ad.
            if (!IsAdAvailableForPlacementName(_placementName))
            {
                ShowNoAdAvailablePopup(_placementName);
            }
            else
            {
                // Send Analytic signal
                _signalBus.Fire<AdsShowAnalyticSignal>(new AdsShowAnalyticSignal { FromWhere = FromWhere, Placement = _placementName, UIElement = _currentUiElement});

                // shows the ad and unmutes sound, optionally pass in a placement
                _ironSourceWrapper.ShowRewardedVideo(_placementName);
            }
        }
        
        /// <summary>
        /// Returns false for an unknown placement, or while a reward id is missing or a claim is in
        /// progress; otherwise it asks the SDK.
        /// </summary>
        public bool IsAdAvailableForPlacementName(string placementName)
        {
            _adsDataModel.Placements.TryGetValue(placementName, out var placement);
            if (placement == null)
            {
                return false;
            }
            
            if (!placement.isRewardIdAvailable())
            {
                // Requesting a RewardId will also fire AdsAvailableChanged if the RewardId comes back from Seam, so the
                // HUD will update
                RequestRewardId(placement, null);
                return false;
            }

            // (re)check if ad is available from the ad vendor, and return
            return RewardedVideoAvailabilityManualCheck();
        }
        #endregion

        #region SEAM API Ads calls

        public void RequestRewardId(Placement placement, Action onCompleted)
        {
            RalteroLog.LeaveBreadcrumbTrail(exceptionClass: "AdsRewardedVideoService", methodname: "RequestRewardId");
            
            // Overlapping requests are skipped, but onCompleted still runs, so callers chained on
            // the request are not left waiting.
            if (placement.isRequesting)
            {
                RalteroLog.AdsLog("@RequestRewardId - Already requesting a RewardId for placement " + placement.PlacementId);
                _signalBus.Fire<AdsRewardAnalyticSignal>(new AdsRewardAnalyticSignal { FromWhere = FromWhere, UIElement = _currentUiElement, EventSubCode = "FAIL", ErrorMessage = "ClaimReward attempt failed - No RewardId" });
                onCompleted?.Invoke();
                return;
            }
            
            placement.isRequesting = true;
            // Cleared first so the placement reads as unavailable until a fresh id arrives, even
            // if the request fails.
            placement.RewardId = string.Empty; // Invalidate any existing RewardId, whether it's expired or not it's no good to us

            // Send an ads availability changed signal, only non-reward game nodes need to handle this currently, we will check with the AdVendor when they are shown
            _signalBus.Fire(new AdsRewardedVideoAvailableSignal { Available = false });

            var reqRewardIdPathObject = new RequestRewardIdPathObject { id = placement.PlacementId };

            RalteroLog.AdsLog("@RequestRewardId - calling seamads.requestRewardId()");

            _seamAdsProxy.requestRewardId(reqRewardIdPathObject, _authenticationService.CurrentSession.SessionToken, (result) =>
            {
                SEAMTools.ProcessResult(result, _reconnectDialogService, () =>
                {
                    // Listener handler for HttpStatusCode.OK (200)...

                    // The result printed here is the RewardId that came back from RequestRewardId(), store it to the placement object
                    placement.RewardId = result.getResponseJson.Replace("\"", ""); // the double-quotes are part of the json response, need to remove it for our RewardId
                    if (!string.IsNullOrEmpty(placement.RewardId) && RewardedVideoAvailabilityManualCheck())
                    {
                        _signalBus.Fire(new AdsRewardedVideoAvailableSignal { Available = true });
                    }
                    RalteroLog.AdsLog("@RequestRewardId Success - placement: " + placement.PlacementId + ", rewardId: " + placement.RewardId);
                    placement.isRequesting = false;

                    onCompleted?.Invoke();
                }, () =>
                {
                    // Listener handler for other HttpStatusCode failure

                    RalteroLog.LogError("@AdsRewardVideoService - requestRewardId() response json: " + result.getResponseJson + ".");
                    RalteroLog.LogHandledException(new RequestRewardIdException());
                    placement.isRequesting = false;

                    onCompleted?.Invoke();
                }, mute: true);

                // Runs after either outcome has been handled, so availability listeners hear about
                // both success and failure.
                bool adsAvailable = _adsDataModel.IsAdAvailable(placement.PlacementHolderType);

                OnPlacementAvailabilityChangedEvent?.Invoke(adsAvailable, placement);
            });
        }

        public void ClaimReward(Placement placement)
        {
            RalteroLog.LeaveBreadcrumbTrail(exceptionClass: "AdsRewardedVideoService", methodname: "ClaimReward");

            // No reward id means nothing can be claimed; this reports the ad as closed without a
            // reward.
            if (string.IsNullOrEmpty(placement.RewardId))
            {
                RalteroLog.LogError("AdsRewardedVideoService", "ClaimReward", "Cannot call ClaimReward without a rewardId!");
                OnClosedButNoReward?.Invoke();
                return;
            }

            // While isClaiming is true the placement reads as having no reward id, which blocks
            // new ads during the claim.
            placement.isClaiming = true;
            RalteroLog.AdsLog("@ClaimReward - calling seamads.claimReward(" + placement.RewardId + ")");
            var claimRewardPathObject = new ClaimRewardPathObject();
            claimRewardPathObject.id = placement.RewardId;

            _seamAdsProxy.claimReward(claimRewardPathObject, _authenticationService.CurrentSession.SessionToken, (result) =>
            {
                SEAMTools.ProcessResult(result, _reconnectDialogService, () =>
                {
                    // Listener handler for HttpStatusCode.OK (200)...

                    // The result printed here is the amount awarded to the player, e.g. Loyalty Points!
                    string claimRewardResultString = result.getResponseJson;
                    int claimRewardResultIntAmount = 0;
                    // A body that does not parse leaves the amount at 0 and takes the no-reward
                    // path below.
                    int.TryParse(claimRewardResultString, out claimRewardResultIntAmount);
                    placement.AwardValue = claimRewardResultIntAmount;
                    placement.isClaiming = false;

                    _signalBus.Fire(new AdsRewardAnalyticSignal { coinsGained = claimRewardResultIntAmount, FromWhere = FromWhere, UIElement = _currentUiElement, EventSubCode = "SUCCESS" });

                    if (claimRewardResultIntAmount == 0)
                    {
                        RalteroLog.AdsLog("@ClaimReward - Failure No Reward -> amountString=" + claimRewardResultString +
                                      ", rewardId=" + placement.RewardId);

                        // Request a new RewardId so we can use the ad again
                        RequestRewardId(placement, () =>
                        {
                            // If the player is truly out of ad views, during this time after reserving ad use, we are going to alert them
                            // and deny access to the feature, once a new ad's rewardId can be requested, they have maxed out all available ads
                            OnAdFailed?.Invoke("ClaimReward returned 0 amount");
                        });
                    }
                    else
                    {
                        RalteroLog.AdsLog($"@ClaimReward Success -> amount={claimRewardResultIntAmount}, amountString={claimRewardResultString}");
                        
                        RequestRewardId(placement, () =>
                        {
                            // Now that ClaimReward came back with a Success, AND we re-requested a RewardId, show ad appreciation popup, after delay, with reward popping in afterwards, or use toast
                            // OnClaimRewardSuccess is responsible for ensuring this feature is locked while the reward pops at a later time
                            OnClaimRewardSuccess?.Invoke(claimRewardResultIntAmount.ToString());
                        });
                    }
                }, () =>
                {
                    // Listener handler for other HttpStatusCode failure (e.g. something other than 200 (OK)...)

                    RalteroLog.LogError("AdsRewardedVideoService", "ClaimReward", $"ClaimReward attempt failed - status code {result.ResponseStatusCode}. Check response - {result.getResponseJson}.");
                    _signalBus.Fire<AdsRewardAnalyticSignal>(new AdsRewardAnalyticSignal { FromWhere = FromWhere, UIElement = _currentUiElement, EventSubCode = "FAIL", ErrorMessage = $"ClaimReward attempt failed - status code {result.ResponseStatusCode}" });
                    
                    // A failed claim retries every 5 seconds without limit, and isClaiming stays
                    // true until one attempt succeeds.
                    Observable.FromCoroutine(() => WaitAndCallClaimReward(placement)).Subscribe();
                }, mute: true);
            });
        }

        #endregion

        private void resetEventFiredFlags()
        {
            _adClosedHasFired = false;
            _adRewardedHasFired = false;
        }

        /// <summary>
        /// Does nothing when the placement name is not in the data model.
        /// </summary>
        private void GetPlacementAndDenyReward(string placementName)
        {
            if (_adsDataModel != null && _adsDataModel.Placements.ContainsKey(placementName))
            {
                // Get the Placement object from the Placement id
                var placement = _adsDataModel.Placements[placementName];
                DenyReward(placement);
            }
         }

        private void DenyReward(Placement placement)
        {
            RalteroLog.LeaveBreadcrumbTrail(exceptionClass: "AdsRewardedVideoService", methodname: "DenyReward");
            RalteroLog.AdsLog("@DenyReward - calling seamads.denyReward(" + placement.RewardId + ")");
            var denyRewardPathObject = new DenyRewardPathObject();
            denyRewardPathObject.id = placement.RewardId;

            _seamAdsProxy.denyReward(denyRewardPathObject, _authenticationService.CurrentSession.SessionToken, (result) =>
            {
                SEAMTools.ProcessResult(result, _reconnectDialogService, () =>
                {
                    // Listener handler for HttpStatusCode.OK (200)...

                    // The result printed here should be "0"
                    var denyRewardIntAmount = 0;
                    var denyRewardStringAmount = result.getResponseJson;
                    int.TryParse(denyRewardStringAmount, out denyRewardIntAmount);
                    placement.AwardValue = denyRewardIntAmount;
                    if (denyRewardIntAmount != 0)
                    {
                        RalteroLog.AdsLog("@DenyReward - Returned a non-zero result! -> amountString=" +
                                      denyRewardStringAmount + ", rewardId=" + placement.RewardId);

                        OnAdFailed?.Invoke("DenyReward returned non-zero amount");
                    }
                    else
                    {
                        RalteroLog.AdsLog($"@DenyReward - Success -> amount={denyRewardIntAmount}, amountString={denyRewardStringAmount}");
                    }

                    RequestRewardId(placement, () =>
                    {
                        // Invoked with no null check, unlike the other callbacks, and with an
                        // empty amount.
                        OnClaimRewardSuccess.Invoke("");
                    });
                }, () =>
                {
                    // Listener handler for other HttpStatusCode failure (e.g. something other than 200 (OK)...)
                    
                    RalteroLog.LogError("AdsRewardedVideoService", "DenyReward", string.Format("@DenyReward - Attempt failed - status code {0}. Check response - {1}.", result.ResponseStatusCode, result.getResponseJson));
                    // A failed deny also retries every 5 seconds without limit.
                    Observable.FromCoroutine(() => WaitAndCallDenyReward(placement)).Subscribe();
                }, mute: true);
            });
        }

        public void CheckRewardIdForPlacement(Placement placement)
        {
            if (placement.PlacementEnabled)
            {
                if (string.IsNullOrEmpty(placement.RewardId))
                {
                    RalteroLog.AdsLog("AdsRewardedVideoService::CheckRewardIdForPlacement - requesting new RewardId for " + placement.PlacementId);
                    RequestRewardId(placement, null);
                }
                else
                {
                    RalteroLog.AdsLog("AdsRewardedVideoService::CheckRewardIdForPlacement - existing rewardId for " + placement.PlacementId + " is " + placement.RewardId);
                }
            }
            else
            {
                // A disabled placement drops its reward id so it can never be shown or claimed.
                placement.RewardId = string.Empty;
            }
        }

        #region Coroutines
        // we need to make sure that 1) The Ad is Rewarded and 2) That the Ad is Closed before claiming the reward
        // the ad closed event might come before the rewarded event and vice versa
        // this coroutine provides a 5 second timer for the ad rewarded event to come in, at which point
        // we use a flag to know if the callback should be called or not

        private IEnumerator WaitForAdRewardedAndIfNotThenCallback(Action callback)
        {
            // Checks the flag rather than cancelling, so a rewarded event within 5 seconds
            // suppresses the no-reward callback.
            yield return new WaitForSeconds(5.0f);

            // we don't want to claim this reward if it never was rewarded
            if (!_adRewardedHasFired)
            {
                callback?.Invoke();
            }
        }

        private IEnumerator WaitAndCallClaimReward(Placement placement)
        {
            // Retry after 5 seconds with the same reward id.
            yield return new WaitForSeconds(5.0f);

            ClaimReward(placement);
        }

        private IEnumerator WaitAndCallDenyReward(Placement placement)
        {
            yield return new WaitForSeconds(5.0f);

            DenyReward(placement);
        }
        #endregion

        #region Message Helpers
        private void ShowNoAdAvailablePopup(string _placementName)
        {
            var placement = _adsDataModel.Placements[_placementName];

            OnAdFailed?.Invoke("Sorry, no Ad available now.  Please check back soon.");
        }
        #endregion
    }
#pragma warning restore CS0618 // Type or member is obsolete
}
