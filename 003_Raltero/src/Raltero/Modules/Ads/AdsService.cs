using System;
using Frame.FeatureConfig;
using Raltero.Common.Logger;
using Raltero.Modules.WatchAndEarn;
using Newtonsoft.Json;
using UnityEngine;
using Zenject;

namespace Raltero.Modules.Ads
{
    public class AdsService : IAdsService
    {
        private const string AdsFeatureConfigEnabled = "ads.isEnabled";
        private const string AdsFeatureConfigRewardVideo = "ads.rewardVideo";
        private const string AdsFeatureConfigRewardVideoWatchEarn = "ads.rewardVideo.watchEarn";

        bool _adsEnabled;

        [Inject] IAdsRewardedVideoService adsRewardVideoService;
        [Inject] IFeatureConfigModel _featureConfig;
        [Inject] IInstantiator _instantiator;
        IAdsIronSourceWrapper _ironSourceWrapper;
        RewardVideoFeatureConfig _rewardVideoFeatureConfig;
        GameObject ironSourceEventsPrefab;
        public bool IsAdsInitialised { get; private set; }

        [Inject]
        public IAdsDataModel AdsDataModel
        {
            get;
            private set;
        }

        public void FetchAdsDataModel(Action<IAdsDataModel> callback)
        {
            RalteroLog.LeaveBreadcrumbTrail("");
            _featureConfig.TryGetConfigValueAsBool(AdsFeatureConfigEnabled, out _adsEnabled);
            RalteroLog.AdsLog($"AdsService > AdsFeatureConfigEnabled is {_adsEnabled}");
            if (_adsEnabled)
            {
                _rewardVideoFeatureConfig = new RewardVideoFeatureConfig()
                {
                    enabled        = true,
                    appIdAndroid   = "appidandroidundefined",
                    appIdIOS       = "appidiosundefined",
                    appIdWeb       = "appidwebundefine"
                };


                if (!_featureConfig.TryGetConfigValueAsString(AdsFeatureConfigRewardVideo, out var adsFeatureConfig))
                {
                    throw new Exception("AdsService: Could not marshal AdsFeatureConfig data as string");
                }

                _rewardVideoFeatureConfig = JsonConvert.DeserializeObject<RewardVideoFeatureConfig>(adsFeatureConfig);
                RalteroLog.AdsLog($"AdsService > AdsFeatureConfigRewardVideo is {_rewardVideoFeatureConfig}");
                RalteroLog.AdsLog($"AdsService > AdsFeatureConfigRewardVideo enabled is {_rewardVideoFeatureConfig.enabled }");
                RalteroLog.AdsLog($"AdsService > AdsFeatureConfigRewardVideo appIdAndroid is {_rewardVideoFeatureConfig.appIdAndroid }");
                RalteroLog.AdsLog($"AdsService > AdsFeatureConfigRewardVideo appIdIOS is {_rewardVideoFeatureConfig.appIdIOS }");


                if (_rewardVideoFeatureConfig != null)
                {
                    if (!_featureConfig.TryGetConfigValueAsString(AdsFeatureConfigRewardVideoWatchEarn, out var watchEarnFeatureConfig))
                    {
                        throw new Exception("AdsService: Could not marshal AdsFeatureConfigRewardVideoWatchEarn data as string");
                    }

                    WatchEarnFeatureConfig watchEarnConfig = JsonConvert.DeserializeObject<WatchEarnFeatureConfig>(watchEarnFeatureConfig);
                    RalteroLog.AdsLog($"AdsService > AdsFeatureConfigRewardVideoWatchEarn is {watchEarnConfig}");
                    RalteroLog.AdsLog($"AdsService > AdsFeatureConfigRewardVideoWatchEarn enabled is {watchEarnConfig.enabled }");
                    RalteroLog.AdsLog($"AdsService > AdsFeatureConfigRewardVideoWatchEarn placementId is {watchEarnConfig.placementId }");
                    var rewardAppId = _rewardVideoFeatureConfig.GetAppId();

                    this.AdsDataModel.AdsEnabled = _adsEnabled;
                    this.AdsDataModel.RewardVideoEnabled = _rewardVideoFeatureConfig.enabled && watchEarnConfig.enabled;
                    this.AdsDataModel.AppId = rewardAppId;

                    Placement watchEarnVideoPlacement = this.AdsDataModel.GetPlacementFor(watchEarnConfig.placementId);
                    watchEarnVideoPlacement.PlacementEnabled = watchEarnConfig.enabled;
                    watchEarnVideoPlacement.PlacementHolderType = typeof(WatchAndEarnView);

                    adsRewardVideoService.CheckRewardIdForPlacement(watchEarnVideoPlacement);
                    callback(this.AdsDataModel);
                }
            }
            else
            {
                callback(this.AdsDataModel);
            }
        }
        

        public void InitAds(string _userId)
        {
            RalteroLog.LeaveBreadcrumbTrail("");
            if (IsAdsInitialised)
            {
                RalteroLog.AdsLog("InitAds already completed");
                return;
            }
            if (_adsEnabled)
            {
                _ironSourceWrapper = new AdsIronSourceNativeWrapper(adsRewardVideoService);

                ironSourceEventsPrefab = new GameObject("IronSourceEventsPrefab", typeof(IronSourceEvents));
                _instantiator.InstantiateComponent<AdsIronSourceNativeHooks>(ironSourceEventsPrefab);

                adsRewardVideoService.Start(_ironSourceWrapper);

                if (_rewardVideoFeatureConfig.enabled)
                {
                    var _appKey = "notAvailableInEditor";
#if UNITY_EDITOR
                    _appKey = _appKey;
#elif UNITY_ANDROID
                    _appKey = _rewardVideoFeatureConfig.GetAppId();
#elif UNITY_IOS
                    _appKey = _rewardVideoFeatureConfig.GetAppId();
#else
                    Debug.LogError("Unity platform not recognised - Unable to initialise Ads library");
#endif
                    _ironSourceWrapper.InitIronSource(_appKey);
                    IsAdsInitialised = true;
                }
                else
                {
                    RalteroLog.AdsLog($"AdsService > InitAds failed because rewardVideoFeatureConfig adsEnabled = {_rewardVideoFeatureConfig.enabled}");
                    return;
                }
                _ironSourceWrapper.Initialize();
                this.AdsDataModel.AdVendorRewardVideoAvailable = adsRewardVideoService.RewardedVideoAvailabilityManualCheck();
            }
            else
            {
                RalteroLog.AdsLog($"AdsService > InitAds failed because global toggle adsEnabled = {_adsEnabled}");
            }
        }
    }
}
