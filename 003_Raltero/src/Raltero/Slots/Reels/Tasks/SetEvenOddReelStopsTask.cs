/*
 * Replaces each reel stop of the current spin result with 0 or 1 based on that reel's top symbol
 * in the grid: 0 when it equals the configured even symbol, 1 otherwise. The loop runs over the
 * reel stops array, so the grid needs at least that many reels, each with a first entry. For
 * example, grid tops [E, A, E] with even symbol E give stops 0, 1, 0.
 */
using System.Collections.Generic;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;
using Raltero.Slots.Services.Providers;

namespace Raltero.Slots.Reels.Tasks
{
    [SPKTask("SetEvenOddReelStops", Description = "Changes the reel-stop for each reel to a \'1\' or \'0\':\n" +
                                                   " First symbol in reel == \'EVEN SYMBOL\' = 0\n"
                                                   + " First symbol in reel == \'EVEN SYMBOL\' = 1")]
    [SPKParameter("EVEN SYMBOL", typeof(string), Index = 0)]
    public class SetEvenOddReelStopsTask : AbstractTask
    {
        private readonly string _evenSymbol;
        private readonly ISpinDataProvider _spinDataProvider;

        private SetEvenOddReelStopsTask(string evenSymbol, ISpinDataProvider spinDataProvider)
        {
            _evenSymbol = evenSymbol;
            _spinDataProvider = spinDataProvider;
        }

        public override void Execute()
        {
            var spinResult = _spinDataProvider.CurrentSpinResult;
            List<List<string>> reelGridSymbols = spinResult.ReelGridSymbols;

            for (var reelIdx = 0; reelIdx < spinResult.ReelStops.Length; reelIdx++)
            {
                // Compares only the first entry of the reel, by exact string equality.
                var evenStop = reelGridSymbols[reelIdx][0] == _evenSymbol;
                spinResult.OverrideReelStop((uint) reelIdx, evenStop ? 0 : 1);
            }

            Complete();
        }
    }
}
