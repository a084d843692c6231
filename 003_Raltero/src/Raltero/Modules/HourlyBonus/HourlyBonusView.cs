/*
 * A Unity view for the hourly bonus panel. In Start it registers with its presenter and listens
 * for the countdown to end. It passes on the collect click once until closePanel re-arms it. It
 * shows the countdown, a READY state or an unavailable placeholder, and plays token effects and
 * animator triggers when asked. OnDestroy disposes the presenter and removes the countdown
 * handler.
 */
using System;
using System.Collections;
using Frame.FeatureConfig;
using Raltero.Modules.FX;
using Raltero.Utilities;
using Raltero.Utilities.AnimationLib;
using UnityEngine;
using Zenject;

namespace Raltero.Modules.HourlyBonus
{
    public class HourlyBonusView : MonoBehaviour
    {
        private const string IdleTrigger = "GoToIdle";
        private const string FreeChipsTrigger = "GoToFreeChips";

        private const string ReadyMessage = "READY";
        private const string UnavailableMessage = "...";
        
        [SerializeField] private TimerView _timerView;
        [SerializeField] private FeatureConfigProxy _featureConfigProxy;
        [SerializeField] private Animator _dashboardAnimator;
        [SerializeField] private Transform _tokensOrigin;
        [Header("Animator")]
        [SerializeField] private Animator _freeChipsAnimator;
        [SerializeField] private string _tokensReadyTrigger;
        [SerializeField] private string _tokensCollectedTrigger;
        
        public event Action CollectButtonClicked;

        private Presenter<HourlyBonusView> _presenter;
        private IVFXService _balanceFxService;
        private Frame.ScreenManagement.IScreenModel _screenModel;
        /// <summary>
        /// Blocks repeat collect clicks. Only closePanel clears it.
        /// </summary>
        private bool _panelClicked;
        
        [Inject]
        private void Init(Presenter<HourlyBonusView> presenter, IVFXService balanceFxService, Frame.ScreenManagement.IScreenModel screenModel)
        {
            _presenter = presenter;
            _balanceFxService = balanceFxService;
            _screenModel = screenModel;
        }

        private void Start()
        {
            _presenter.RegisterView(this);
            _timerView.CountDownEnded += SetReady;
        }
        
        /// <summary>
        /// Only the first click after opening or after closePanel raises CollectButtonClicked.
        /// Later clicks do nothing until the panel is closed.
        /// </summary>
        public void OnButtonClicked()
        {
            if (!_panelClicked)
            {
                _panelClicked = true;
                CollectButtonClicked?.Invoke();
            }
        }

        public void SetTimer(long milliseconds)
        {
            // The milliseconds go in the middle argument of UpdateValues, and the first and last
            // are zero.
            _timerView.UpdateValues(0, milliseconds, 0);
        }
        
        /// <summary>
        /// Runs from the presenter and also when the countdown ends, through the handler added in
        /// Start.
        /// </summary>
        public void SetReady()
        {
            _timerView.Stop(ReadyMessage);
            _freeChipsAnimator.SetTrigger(_tokensReadyTrigger);
        }

        public void SetUnavailable()
        {
            _timerView.Stop(UnavailableMessage);
        }

        public void TriggerTokensFx()
        {
            // Turns the origin's world position into a viewport point of the render camera, so the
            // effect starts over the panel.
            _balanceFxService.RequestVFX(_screenModel.RenderCamera.WorldToViewportPoint(_tokensOrigin.transform.position), VFXType.Tokens);
            _freeChipsAnimator.SetTrigger(_tokensCollectedTrigger);
        }
        
        public void closePanel()
        {
            // Resets the pending FreeChips trigger before setting Idle. An unconsumed Animator
            // trigger stays set and would otherwise fire later.
            _dashboardAnimator.ResetTrigger(FreeChipsTrigger);
            _dashboardAnimator.SetTrigger(IdleTrigger);
            _panelClicked = false;
        }

        /// <summary>
        /// The callback runs 0.5 seconds later in real time, so Time.timeScale does not change the
        /// wait. It does not run if the object is destroyed or disabled first, because that stops
        /// the coroutine.
        /// </summary>
        public void delayEffects(Action callback)
        {
            StartCoroutine(doWait(callback));
        }
        
        private static IEnumerator doWait(Action callback)
        {
            yield return new WaitForSecondsRealtime(0.5f);
            callback.Invoke();
        }

        #region LD-Feature Control
        public bool IsFeatureActive()
        {
            return _featureConfigProxy.IsActive;
        }
        #endregion
        
        /// <summary>
        /// Removes the countdown handler added in Start, so a destroyed view is not called back.
        /// </summary>
        private void OnDestroy()
        {
            _presenter.Dispose();
            _timerView.CountDownEnded -= SetReady;
        }
    }
}
