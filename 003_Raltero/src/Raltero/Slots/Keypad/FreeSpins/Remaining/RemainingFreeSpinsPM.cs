/*
 * On each free spins model update, works out the remaining and total free spins and raises both
 * together for the view. Both keys must be present or the update is ignored; a key with a null
 * value counts as 0. When the model gives no total, a total is estimated from the first positive
 * remaining count since entering free spins. That estimate is kept until the next entry.
 */
using System;
using Raltero.Slots.Services.Providers;
using UnityEngine;
using Zenject;
using Raltero.Slots.GameFeatures.Freespins;
using Between.Unity;

namespace Raltero.Slots.Keypad.Freespins.Remaining
{
    public class RemainingFreeSpinsPM : IRemainingFreeSpinsPM, IDisposable
    {
        #region IMPLEMENTED FIELDS
        public event Action<int, int> ShowRemainingFS;
        public event Action<int> ShowTotalFS;
        public event Action PlayAudio;
        public event Action StopAudio;

        #endregion

        #region PRIVATE FIELDS
        private IFreeSpinsModel _provider;
        private int _calculatedTotalFreespins;
        private int _currentTotalFreeSpins;
        private int _nextTotalFreeSpins;
        private int _currentRemainingFreeSpins;
        private int _nextRemainingFreeSpins;
        private AudioClip _countupAudioClip;
        private Action _onCountupCompleted;
        private IntTween _countupTween;
        #endregion

        #region IMPLEMENTED METHODS
        [Inject]
        public void Init(IFreeSpinsModel provider)
        {
            _provider = provider;
            _provider.Updated += OnUpdated;
        }

        public void OnUpdated()
        {
            if (!_provider.GameSpecificValues.ContainsKey(FreespinsValues.freespinsRemaining.ToString()))
                return;

            if (!_provider.GameSpecificValues.ContainsKey(FreespinsValues.freespins.ToString()))
                return;

            // Entering free spins clears the estimate so it is worked out again for the new round.
            if (_provider.IsEnteringFreespins) _calculatedTotalFreespins = 0;

            var isReaminingFSAvailable = _provider.GameSpecificValues[FreespinsValues.freespinsRemaining.ToString()] != null;
            var isFSAvailable = _provider.GameSpecificValues[FreespinsValues.freespins.ToString()] != null;


            int remainingFreeSpins = isReaminingFSAvailable ? Convert.ToInt32(_provider.GameSpecificValues[FreespinsValues.freespinsRemaining.ToString()]) : 0;
            int totalFreeSpins = isFSAvailable ? Convert.ToInt32(_provider.GameSpecificValues[FreespinsValues.freespins.ToString()]) : 0;
            
            // The estimate is set once, as remaining plus one. For example, 9 remaining gives a
            // total of 10, and later updates keep 10 because the estimate is no longer 0.
            if(_calculatedTotalFreespins == 0 && remainingFreeSpins > 0)
                _calculatedTotalFreespins = remainingFreeSpins + 1;

            _currentTotalFreeSpins = totalFreeSpins;
            
            // A missing or zero total falls back to the estimate. The estimate is still 0 if no
            // positive remaining count has been seen yet.
            if (_currentTotalFreeSpins == 0) _currentTotalFreeSpins = _calculatedTotalFreespins;
            // With no remaining value, remaining is set equal to the total. For example, a total
            // of 10 and a null remaining count show 10 of 10.
            if (isReaminingFSAvailable) _currentRemainingFreeSpins = remainingFreeSpins;
            else _currentRemainingFreeSpins = _currentTotalFreeSpins;

            
            ShowRemainingFS?.Invoke(_currentRemainingFreeSpins, _currentTotalFreeSpins);
        }
        #endregion
        
        public void Dispose()
        {
            _provider.Updated -= OnUpdated;
            ShowRemainingFS = null;
            ShowTotalFS = null;
            PlayAudio = null;
            StopAudio = null;
        }
    }
}
