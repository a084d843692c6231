/*
 * Drives the watch-and-earn booth in the scene. Its marquee text and rope renderers follow
 * rewarded-video availability signals. A click asks the presenter for an ad, and the presenter's
 * callbacks come back here to show a reward popup, a no-ad dialog or end the flow. A reward is
 * credited to the balance with a token effect when the popup is closed. Depending on the choice,
 * the view then ends after 2.5 s or requests another ad. _isCurrentlyRequesting blocks repeated
 * clicks until End runs, and End also raises OnEnd.
 */
using System;
using System.Collections;
using TMPro;
using UnityEngine;
using Frame.Logger;
using Frame.AssetLoading;
using Frame.Sound;
using Frame.FeatureConfig;
using Frame.ScreenManagement;
using UnityEngine.Events;
using Zenject;
using Frame.Analytics;
using Frame.Balance;
using Frame.Settings;
using Raltero.Modules.Ads;
using Raltero.Modules.FX;
using UniRx;


namespace Raltero.Modules.WatchAndEarn
{
    public class WatchAndEarnView : MonoBehaviour
    {
    
        [SerializeField] private string _rewardPopupTitle = "Congratulations!";
        [SerializeField] private string _rewardPopupImagePrefab;
        [SerializeField] private string _popupYesButtonText = "Watch More!";
        [SerializeField] private string _popupNoButtonText = "Done";
        [SerializeField] private string _noAdAvailableTitle = "No Ad Available";
        [SerializeField] private string _noAdAvailableText = "Please check back soon";
        [SerializeField] private FeatureConfigProxy _featureConfigProxy;
        [SerializeField] private GameObject _marquee_Text;
        [SerializeField] private Transform _tokensOrigin;
        [SerializeField] private GameObject _ropes;
        private readonly CompositeDisposable _disposables = new CompositeDisposable();

        /// <summary>
        /// Source tags passed with ad requests: one for the first click, one for the watch-more
        /// follow-up.
        /// </summary>
        private const string _triggerFromMain = "watchandearn-main";
        private const string _triggerFromMore = "watchandearn-more";

        public UnityEvent OnEnd;
        
        private IAssetLoadingService _assetLoadingService;
        private IPopupService _popupService;
        private SignalBus _signalBus;
        private IVFXService _balanceFxService;
        private IScreenModel _screenModel;
        private IBalanceModel _balanceModel;
        
        private Presenter<WatchAndEarnView> _presenter;

        public Func<bool> IsRewardIdAvailable;

        public event Action<string> OnAdRequested;

        public bool IsAdsEnabled { get; set; }
        
        /// <summary>
        /// Set by OnClick and cleared only in End, so clicks are ignored for the whole flow,
        /// including watch-more rounds.
        /// </summary>
        private bool _isCurrentlyRequesting = false;


        [Inject]
        void Init(Presenter<WatchAndEarnView> presenter, IAssetLoadingService assetLoadingService, IPopupService popupService, SignalBus signalBus, IVFXService vFXService, IScreenModel screenModel, IBalanceModel balanceModel)
        {
            _assetLoadingService = assetLoadingService;
            _popupService = popupService;
            _presenter = presenter;
            _signalBus = signalBus;
            _balanceFxService = vFXService;
            _screenModel = screenModel;
            _balanceModel = balanceModel;
        }

        void Start()
        {
            // Subscribed before RegisterView so that the availability signal the presenter may
            // fire during registration also updates the marquee.
            _signalBus.GetStream<AdsRewardedVideoAvailableSignal>().Subscribe((signal) =>
            {
                OnAvailabilityChanged(signal.Available);
            }).AddTo(_disposables);
            RalteroLog.AdsLog("WatchAndEarnView.Start subscribed to AdsRewardedVideoAvailableSignal");
            
            // Registration sets IsAdsEnabled and IsRewardIdAvailable, which the next line and
            // OnAvailabilityChanged rely on.
            _presenter.RegisterView(this);

            // The booth stays visible only if ads are enabled and the feature config is active.
            this.gameObject.SetActive(IsAdsEnabled && _featureConfigProxy.IsActive);
        }

        private void OnAvailabilityChanged(bool isAvailable)
        {
            // An available signal still counts as unavailable unless the presenter's reward-id
            // check passes.
            isAvailable = isAvailable && IsRewardIdAvailable();
            var marquee = _marquee_Text.GetComponent<TextMeshPro>();
            if (isAvailable)
            {
                marquee.text = "WATCH AD";
                // The ropes are hidden while an ad can be watched and shown while it cannot.
                ShowRopes(false);
            }
            else
            {
                marquee.text = "CHECK SOON!";
                ShowRopes(true);
            }
            
            RalteroLog.AdsLog($"WatchAndEarnView.OnAvailabilityChanged: Marquee Text = {marquee.text}");

        }

        public void OnClick()
        {
            // Ignores clicks while a request flow is still open.
            if (_isCurrentlyRequesting) return;
            _isCurrentlyRequesting = true;
            OnAdRequested?.Invoke(_triggerFromMain);
        }



        public void ShowReward(long reward, bool isAdAvailable)
        {
            // The popup content is a prefab instance that is loaded asynchronously. It is
            // destroyed in whichever close callback runs, after the reward amount is written into
            // it.
            _assetLoadingService.InstantiatePrefab(_rewardPopupImagePrefab, imgObj =>
            {
                var imageSetup = imgObj.GetComponent<RewardPopupImage>();
                imageSetup.SetReward(reward.ToString());

                // With another ad ready, the dialog gets two buttons. The first callback ends the
                // flow after 2.5 s and the second requests another ad after 2.5 s. Both callbacks
                // credit the reward first.
                if (isAdAvailable)
                {
                    _popupService.ShowContainerDialog(_rewardPopupTitle, string.Empty, _popupYesButtonText,
                        _popupNoButtonText, imgObj, () =>
                        {
                            _assetLoadingService.DestroyInstance(imageSetup);
                            AwardTheUser(reward);
                            Observable.FromCoroutine(WaitAndEnd).Subscribe();
                        }, () =>
                        {
                            _assetLoadingService.DestroyInstance(imageSetup);
                            AwardTheUser(reward);
                            Observable.FromCoroutine(WatchMore).Subscribe();
                        });
                }
                else
                {
                    // Without another ad, the dialog has a single button that credits the reward
                    // and ends after 2.5 s.
                    _popupService.ShowContainerDialog(_rewardPopupTitle, string.Empty, _popupNoButtonText,
                        imgObj, () =>
                        {
                            _assetLoadingService.DestroyInstance(imageSetup);
                            AwardTheUser(reward);
                            Observable.FromCoroutine(WaitAndEnd).Subscribe();
                        });
                }
            });
        }
        
        public void ShowAdNotAvailableNow()
        {
            _popupService.ShowContainerDialog(_noAdAvailableTitle, _noAdAvailableText, _popupNoButtonText,
                null, () =>
                {
                   // Closing this dialog ends the flow and re-enables clicks.
                   End();
                });
        }
        
        public void TriggerTokensFx()
        {
            // The effect origin is converted from world space to the render camera's viewport
            // coordinates, which is what RequestVFX receives.
            _balanceFxService.RequestVFX(_screenModel.RenderCamera.WorldToViewportPoint(_tokensOrigin.transform.position), VFXType.Tokens);
        }

        public void AdClosedButNoReward()
        {
            End();
        }

        void End()
        {
            OnEnd?.Invoke();
            // Clearing the flag here is the only way a new click is accepted.
            _isCurrentlyRequesting = false;
        }

        IEnumerator WatchMore()
        {
            yield return new WaitForSeconds(2.5f);
            // Re-requests without touching _isCurrentlyRequesting, so the flow stays locked until
            // an End.
            OnAdRequested?.Invoke(_triggerFromMore);
        }

        IEnumerator WaitAndEnd()
        {
            yield return new WaitForSeconds(2.5f);
            End();
        }
        
        void ShowRopes(bool enabled)
        {
            // Toggles every renderer under the ropes object, including nested children.
            foreach (var r in _ropes.GetComponentsInChildren<Renderer>())
            {
                r.enabled = enabled;
            }
        }

        void AwardTheUser(long tokens)
        {
            TriggerTokensFx();
            // The reward is credited to the "token" balance after the visual effect starts.
            _balanceModel.AdjustBalance(tokens, "token");
        }
        
        private void OnDestroy() {
            // The presenter is disposed together with the view, which removes its signal
            // subscriptions and event handler.
            _presenter?.Dispose();
            _disposables.Dispose();
        }


    }

}
