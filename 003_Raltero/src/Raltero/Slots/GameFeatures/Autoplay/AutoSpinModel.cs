/*
 * Counts the remaining auto spins and reports starts, depletion and cancellation through injected
 * analytics delegates. RequestAutoSpins sets the count, SpinStarted removes one spin per call, and
 * CancelAutoSpins zeroes the count. Each of these changes raises AutoSpinsUpdated, and cancelling
 * also raises AutoSpinsCancelled. Init must supply the delegates before any of these calls,
 * because they are invoked without null checks.
 */
using System;
using Raltero.Modules.Games;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.GameFeatures.Autoplay
{
    public class AutoSpinModel : IAutoSpinModel, IDisposable
    {
        /// <summary>
        /// The run size is kept for analytics, and cancelling reports the requested count minus the
        /// spins left as the spins completed.
        /// </summary>
        private int _spinsInitiallyRequested;

        private PublishAutoSpinsStartedEvent AutoSpinsStartedAnalyticsDelegate;
        private PublishAutoSpinsDepletedEvent AutoSpinsDepletedAnalyticsDelegate;
        private PublishAutoSpinsCancelledEvent AutoSpinsCancelledAnalyticsDelegate;


        /// <summary>
        /// True only while the count is above zero, so a zero or negative request never enables
        /// auto play.
        /// </summary>
        public bool IsAutoSpins => SpinsLeft > 0;
        public int SpinsLeft { get; private set; }
        public event Action AutoSpinsUpdated;
        public event Action AutoSpinsCancelled;

        
        [Inject]
        public void Init(PublishAutoSpinsStartedEvent startedDelegate, PublishAutoSpinsDepletedEvent depletedDelegate, PublishAutoSpinsCancelledEvent cancelledDelegate)
        {
            AutoSpinsStartedAnalyticsDelegate = startedDelegate;
            AutoSpinsCancelledAnalyticsDelegate = cancelledDelegate;
            AutoSpinsDepletedAnalyticsDelegate = depletedDelegate;
        }

        public AutoSpinModel()
        {
            SpinsLeft = 0;
        }

        /// <summary>
        /// Raises AutoSpinsUpdated even outside auto play. For example, with 1 spin left the count
        /// drops to 0 and the depletion delegate receives the original requested total.
        /// </summary>
        public void SpinStarted()
        {
            if (IsAutoSpins)
            {
                SpinsLeft--;

                if (!IsAutoSpins)
                {
                    AutoSpinsDepletedAnalyticsDelegate(_spinsInitiallyRequested);
                    //Analytics: Trigger auto spins run completed
                }
            }

            AutoSpinsUpdated?.Invoke();
        }

        public void CancelAutoSpins()
        {
            if (IsAutoSpins)
            {
                // For example, 10 spins requested with 4 left reports 6.
                var spinsComplete = _spinsInitiallyRequested - SpinsLeft;
                AutoSpinsCancelledAnalyticsDelegate(spinsComplete);

                _spinsInitiallyRequested = 0;
                SpinsLeft = 0;
                AutoSpinsUpdated?.Invoke();
                // Updated is raised before Cancelled, so listeners already see a zero count when
                // the cancellation arrives.
                AutoSpinsCancelled?.Invoke();
                //Analytics: Trigger auto spins run cancelled
            }
        }

        /// <summary>
        /// Overwrites any running count without reporting it as cancelled, and reports a start even
        /// for a count of zero.
        /// </summary>
        public void RequestAutoSpins(int spinsRequested)
        {
            _spinsInitiallyRequested = spinsRequested;
            SpinsLeft = spinsRequested;
            
            //Analytics: Trigger auto spins run started
            AutoSpinsStartedAnalyticsDelegate(spinsRequested);
            AutoSpinsUpdated?.Invoke();
        }


        #region IDisposable implementation
        public void Dispose()
        {
            // Clears the subscribers, so after disposal the model no longer references any
            // listener.
            AutoSpinsUpdated = null;
            AutoSpinsCancelled = null;
        }
        #endregion
    }   
}
