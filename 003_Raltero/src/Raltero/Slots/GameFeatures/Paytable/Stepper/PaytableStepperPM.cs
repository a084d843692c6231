/*
 * Paytable presentation model that opens and closes the paytable through a bool on the main
 * stepper animator, instead of showing it straight away. Showing sets the flag, disables spinning
 * and announces the open at once. Closing clears the flag and publishes the close, but re-enabling
 * spin and raising OnClosePaytableRequested wait for the camera animation to complete. _active is
 * the shared state that ShowPaytable, ClosePaytable, ToggleVisibility and the camera callback all
 * read or write.
 */
using System;
using System.Collections.Generic;
using Raltero.Modules.Games;
using Raltero.Slots.GameIntegration.Model;
using Raltero.Slots.Keypad.BaseGame.SpinButton;
using Raltero.Slots.MainAnimator.Stepper;
using Zenject;

namespace Raltero.Slots.GameFeatures.Paytable.Stepper
{
    public class PaytableStepperPM : IPaytablePM, IPaytableExecutor, IDisposable
    {
        public event Action OnShowPaytableRequested;

        public event Action OnClosePaytableRequested;

        public event Action OnPageForwardRequested;

        public event Action OnPageBackwardRequested;

        /// <summary>
        /// When the stepper animator is not yet ready, the camera subscription is deferred until it
        /// reports initialization.
        /// </summary>
        [Inject]
        public void Init(
            IPaytableModel paytableModel,
            ISpinButtonExecutor spinButtonExecutor,
            IMainStepperAnimatorPresenter mainStepperAnimatorPresenter,
            IGamePauseService pauseService,
            PublishPaytableClosedEvent publishPaytableClosed,
            PublishPaytableOpenedEvent publishPaytableOpened)
        {
            _paytableModel = paytableModel;
            _spinButtonExecutor = spinButtonExecutor;
            _mainStepperAnimatorPresenter = mainStepperAnimatorPresenter;
            _pauseService = pauseService;
            _publishPaytableClosed = publishPaytableClosed;
            _publishPaytableOpened = publishPaytableOpened;

            if (_mainStepperAnimatorPresenter.IsReady)
            {
                SubscribeToEvents();
            }
            else
            {
                _mainStepperAnimatorPresenter.OnAnimatorInitialized += SubscribeToEventsLater;
            }
        }

        public Dictionary<string, List<PaytableSymbolVO>> GetPaytableInfo()
        {
            return _paytableModel.GetInfo();
        }

        /// <summary>
        /// _active is set first, so IsShowing reads true inside every notification that follows.
        /// </summary>
        public void ShowPaytable()
        {
            _active = true;
            _spinButtonExecutor.Disable();
            _mainStepperAnimatorPresenter.Animator.Component.SetBool("Paytable", true);
            _publishPaytableOpened();
            OnShowPaytableRequested?.Invoke();
        }

        /// <summary>
        /// Spin stays disabled here. OnCameraAnimationCompleted enables it once the closing camera
        /// animation ends.
        /// </summary>
        public void ClosePaytable()
        {
            _active = false;
            _publishPaytableClosed();
            _mainStepperAnimatorPresenter.Animator.Component.SetBool("Paytable", false);
        }

        /// <summary>
        /// Example: while the closing animation plays, _active is already false, so a toggle
        /// reopens the paytable at once.
        /// </summary>
        public void ToggleVisibility()
        {
            if (!_active)
            {
                ShowPaytable();
                return;
            }

            ClosePaytable();
        }

        public void PageForward()
        {
            OnPageForwardRequested?.Invoke();
        }

        public void PageBackward()
        {
            OnPageBackwardRequested();
        }

        /// <summary>
        /// Is the Paytable currently showing?
        /// </summary>
        public bool IsShowing
        {
            get { return _active; }
        }

        /// <summary>
        /// Callback when the camera animation completes.
        /// If we were closing the paytable, the spin button is enabled again
        /// and the close is announced.
        /// </summary>
        private void OnCameraAnimationCompleted()
        {
            if (!_active)
            {
                _spinButtonExecutor.Enable();
                OnClosePaytableRequested?.Invoke();
            }
        }

        /// <summary>
        /// Subscribe to the camera animation complete event of the main stepper animator
        /// </summary>
        private void SubscribeToEvents()
        {
            _mainStepperAnimatorPresenter.Animator.CameraAnimationCompleteStateExit +=
                OnCameraAnimationCompleted;
        }

        /// <summary>
        /// Removes itself first, so the deferred subscription happens only once even if
        /// initialization is reported again.
        /// </summary>
        private void SubscribeToEventsLater()
        {
            _mainStepperAnimatorPresenter.OnAnimatorInitialized -= SubscribeToEventsLater;
            SubscribeToEvents();
        }

        private ISpinButtonExecutor _spinButtonExecutor;

        private IPaytableModel _paytableModel;

        private bool _active;

        private IMainStepperAnimatorPresenter _mainStepperAnimatorPresenter;

        private PublishPaytableClosedEvent _publishPaytableClosed;

        private PublishPaytableOpenedEvent _publishPaytableOpened;

        private IGamePauseService _pauseService;

        /// <summary>
        /// Removing a handler that was never added has no effect, so this is fine even when the
        /// deferred subscription never ran.
        /// </summary>
        public void Dispose()
        {
            _mainStepperAnimatorPresenter.Animator.CameraAnimationCompleteStateExit -=
                OnCameraAnimationCompleted;

            OnShowPaytableRequested = null;
            OnClosePaytableRequested = null;
            OnPageForwardRequested = null;
            OnPageBackwardRequested = null;
        }
    }
}
