/*
 * Keeps the prize wheel state for the current spin result. It updates itself whenever the spin
 * data provider raises SpinDataUpdated. When the result holds a "wheelTrigger" entry, Populate
 * reads the prize index and win amount and replaces the queue with a single PrizeWheelSpin.
 * Callers then take spins with DispatchNextPrizeWheelSpin, which moves the head of the queue into
 * CurrentPrizeWheelSpin. CurrentMultiplier maps that spin's index into the configured wheel
 * prizes.
 */
using Raltero.Slots.Services.Providers;
using Raltero.Slots.Wof10x.Features.PrizeWheel.Data;
using System.Collections.Generic;

namespace Raltero.Slots.Wof10x.Features.PrizeWheel.Model
{
    public class Wof2x4xPrizeWheelModel : Wof2x4xIPrizeWheelModel
    {
        private readonly ISpinDataProvider _spinDataProvider;
        private readonly Wof2x4xPrizeWheelConfiguration _prizeWheelConfiguration;

        private IList<PrizeWheelSpin> _prizes;
        /// <summary>
        /// The list is null until the first trigger, and this reads 0 then.
        /// </summary>
        public int PrizesRemaining => (_prizes != null) ? _prizes.Count : 0;
        public PrizeWheelSpin CurrentPrizeWheelSpin { get; private set; }
        /// <summary>
        /// Needs a spin to have been dispatched first. The spin's id is used as an index into
        /// wheelPrizes, so an id of 2 reads wheelPrizes[2].
        /// </summary>
        public int CurrentMultiplier => _prizeWheelConfiguration.wheelPrizes[CurrentPrizeWheelSpin.id];

        /// <summary>
        /// Set to the number of spins queued by the latest wheel trigger; 0 before any trigger.
        /// </summary>
        public int TotalPrizes { get; private set; }
        public long TotalWin { get; private set; }
        public int NumberOfWheelPrizes => _prizeWheelConfiguration.wheelPrizes.Count;

        public Wof2x4xPrizeWheelModel(ISpinDataProvider spinDataProvider,
            Wof2x4xPrizeWheelConfiguration prizeWheelConfiguration)
        {
            _spinDataProvider = spinDataProvider;
            _prizeWheelConfiguration = prizeWheelConfiguration;

            // Populate runs on every spin data update; results without a wheel trigger leave the
            // previous state unchanged.
            _spinDataProvider.SpinDataUpdated += Populate;
        }

        private void Populate()
        {
            if (_spinDataProvider.CurrentSpinResult.GameSpecificValues.ContainsKey("wheelTrigger"))
            {
                // The trigger value is expected to be a Dictionary<string, object> with
                // "wheelPrizeIndex" and "wheelPrizeWin" keys.
                var wheelPrize = _spinDataProvider.CurrentSpinResult.GameSpecificValues["wheelTrigger"] as Dictionary<string, object>;

                // The value is parsed from its ToString text, so numeric and string values are
                // both accepted. Text that is not a number makes Parse throw.
                var position = short.Parse(wheelPrize["wheelPrizeIndex"].ToString());
                var amount = long.Parse(wheelPrize["wheelPrizeWin"].ToString());

                var spin = new PrizeWheelSpin();
                spin.id = position;
                spin.prize = amount;
                TotalWin = amount;
                // A new list is made for each trigger, which discards any spins not yet
                // dispatched.
                _prizes = new List<PrizeWheelSpin>();
                _prizes.Add(spin);
                TotalPrizes = _prizes.Count;
            }
        }

        public PrizeWheelSpin DispatchNextPrizeWheelSpin()
        {
            // Needs at least one queued spin. An empty list makes the index throw, and so does a
            // list that was never created.
            CurrentPrizeWheelSpin = _prizes[0];
            _prizes.Remove(CurrentPrizeWheelSpin);

            return CurrentPrizeWheelSpin;
        }
    }
}
