/*
 * Keeps the prize wheel state for the current spin result. It refills itself from the spin data
 * provider on every update and hands out queued prize spins one by one. Conditions and tasks read
 * the remaining count, the current spin with its multiplier, and the session total from this
 * shared instance.
 */
using System.Collections.Generic;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.WofClassic.Features.PrizeWheel.Data;
using Newtonsoft.Json;

namespace Raltero.Slots.WofClassic.Features.PrizeWheel.Model
{
    public class PrizeWheelModel : IPrizeWheelModel
    {
        public int PrizesRemaining { get { return _prizes != null ? _prizes.Count : 0; } }

        public PrizeWheelSpin CurrentPrizeWheelSpin { get; private set; }
        
        /// <summary>
        /// The configured multiplier is looked up by the current spin's id, so every id must be a
        /// valid index into wheelPrizes.
        /// </summary>
        public int CurrentMultiplier { get { return _prizeWheelConfiguration.wheelPrizes[CurrentPrizeWheelSpin.id]; } }
        
        public int TotalPrizes { get; private set; }

        public long TotalWin { get; private set; }
        
        public int NumberOfWheelPrizes { get { return _prizeWheelConfiguration.wheelPrizes.Count; } }
        
        
        private readonly ISpinDataProvider _spinDataProvider;
        private readonly PrizeWheelConfiguration  _prizeWheelConfiguration;
        
        private IList<PrizeWheelSpin> _prizes;

        public PrizeWheelModel(ISpinDataProvider spinDataProvider, PrizeWheelConfiguration prizeWheelConfiguration)
        {
            _spinDataProvider = spinDataProvider;
            _prizeWheelConfiguration = prizeWheelConfiguration;
            // The subscription is made once, in the constructor.
            _spinDataProvider.SpinDataUpdated += Populate;
        }

        private void Populate()
        {
            if (_spinDataProvider.CurrentSpinResult.GameSpecificValues.ContainsKey(WofClassicValues.PRIZES))
            {
                var prizeData = _spinDataProvider.CurrentSpinResult.GameSpecificValues[WofClassicValues.PRIZES] as List<object>;
                // Each entry arrives as a loosely typed object; a Json.NET serialize and
                // deserialize round trip turns it into a PrizeWheelSpin. A value that is not a
                // List<object> leaves the queue null.
                _prizes =  prizeData != null ? prizeData.ConvertAll(x=>JsonConvert.DeserializeObject<PrizeWheelSpin>(JsonConvert.SerializeObject(x))) : null;
                TotalPrizes = _prizes != null ? _prizes.Count : 0;
            }

            if (_spinDataProvider.CurrentSpinResult.GameSpecificValues.ContainsKey(WofClassicValues.TOTAL_WIN))
            {
                // A null total counts as 0; otherwise the stored value is unboxed, which requires
                // it to be a boxed long.
                TotalWin = _spinDataProvider.CurrentSpinResult.GameSpecificValues[WofClassicValues.TOTAL_WIN] == null ? 0 : (long)_spinDataProvider.CurrentSpinResult.GameSpecificValues[WofClassicValues.TOTAL_WIN];
            }
        }

        /// <summary>
        /// Requires a non-empty queue, which is what HasRemainingPrizeWheelSpins checks.
        /// </summary>
        public PrizeWheelSpin DispatchNextPrizeWheelSpin()
        {
            CurrentPrizeWheelSpin = _prizes[0];
            _prizes.Remove(CurrentPrizeWheelSpin);
            return CurrentPrizeWheelSpin;
        }
    }
}
