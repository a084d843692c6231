/*
 * Presentation model that opens, closes and pages the paytable through events, and disables the
 * spin button while the paytable is open. Views subscribe to the four events. Init links the
 * opened and closed publish delegates to the show and close events. isShowing backs IsShowing and
 * decides the direction of ToggleVisibility.
 */
using System;
using System.Collections.Generic;
using Raltero.Modules.Games;
using Raltero.Slots.Keypad.BaseGame.SpinButton;
using Zenject;

namespace Raltero.Slots.GameFeatures.Paytable
{
    public class PaytablePM : IPaytableExecutor, IPaytablePM, IDisposable
    {
        public event Action OnShowPaytableRequested;

        public event Action OnClosePaytableRequested;

        public event Action OnPageForwardRequested;

        public event Action OnPageBackwardRequested;
        
        private ISpinButtonExecutor spinButtonExecutor;

        /// <summary>
        /// The lambdas added here are ordinary subscribers, so the open and closed notifications
        /// fire whenever the events are raised, and Dispose removes them too.
        /// </summary>
        [Inject]
        public void Init(IPaytableModel paytableModel, ISpinButtonExecutor spinButtonExecutor, PublishPaytableOpenedEvent paytableOpenedDelegate, PublishPaytableClosedEvent paytableClosedDelegate)
        {
            this.spinButtonExecutor = spinButtonExecutor;
            OnClosePaytableRequested += () =>
            {
                paytableClosedDelegate();
            };
            OnShowPaytableRequested += () =>
            {
                paytableOpenedDelegate();
            };
            _paytableModel = paytableModel;
        }

        public Dictionary<string, List<PaytableSymbolVO>> GetPaytableInfo()
        {
            return _paytableModel.GetInfo();
        }

        /// <summary>
        /// isShowing is set after the event is raised, so handlers still read IsShowing as false
        /// while they run.
        /// </summary>
        public void ShowPaytable()
        {
            spinButtonExecutor.Disable();
            OnShowPaytableRequested?.Invoke();
            isShowing = true;
        }

        /// <summary>
        /// Enables the spin button again before notifying listeners that the paytable is closing.
        /// </summary>
        public void ClosePaytable()
        {
            spinButtonExecutor.Enable();
            OnClosePaytableRequested?.Invoke();
            isShowing = false;
        }

        /// <summary>
        /// Example: when closed, the first call shows the paytable and the second call closes it.
        /// </summary>
        public void ToggleVisibility()
        {
            if (!isShowing)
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

        private IPaytableModel _paytableModel;

        private bool isShowing;

        public bool IsShowing
        {
            get
            {
                return isShowing;
            }
        }

        /// <summary>
        /// Clearing the events also drops the publish lambdas added in Init.
        /// </summary>
        public void Dispose()
        {
            OnShowPaytableRequested = null;
            OnClosePaytableRequested = null;
            OnPageForwardRequested = null;
            OnPageBackwardRequested = null;
        }
    }
}
