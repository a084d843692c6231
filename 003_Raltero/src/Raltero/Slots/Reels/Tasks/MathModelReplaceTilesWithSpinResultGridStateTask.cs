/*
 * Writes the spin result's grid symbols into each reel of the reels model, then completes. Each
 * reel's symbols start at that reel's stop plus a configured offset and wrap around the reel
 * length. The reel count comes from the model, and the provider's stop and symbol lists are
 * indexed by the same reel index.
 */
using System.Collections.Generic;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Sequences;
using Raltero.Slots.Services.Providers;

namespace Raltero.Slots.Reels.Tasks
{
    [SPKTask("MathModelReplaceTilesWithSpinResultGridState")]
    [SPKParameter("ReelStop Offset", typeof(int), Index = 0)]
    public class MathModelReplaceTilesWithSpinResultGridStateTask : AbstractTask
    {
        private readonly int _reelStopOffset;
        private readonly IReelsModel _reelsModel;
        private readonly ISpinDataProvider _spinDataProvider;

        public MathModelReplaceTilesWithSpinResultGridStateTask(int reelStopOffset, IReelsModel reelsModel,
            ISpinDataProvider spinDataProvider)
        {
            _reelsModel = reelsModel;
            _reelStopOffset = reelStopOffset;
            _spinDataProvider = spinDataProvider;
        }

        public override void Execute()
        {
            var reelStops = _spinDataProvider.GetReelStops();
            var reelGridSymbols = _spinDataProvider.GetReelGridSymbols();

            for (int reelIndex = 0; reelIndex < _reelsModel.GetNumberOfReels(); reelIndex++)
            {
                List<string> symbolsList = reelGridSymbols[reelIndex];
                var numberOfSymbols = _reelsModel.GetNumberOfSymbolsOnReel(reelIndex);

                for (var i = 0; i < symbolsList.Count; i++)
                {
                    // C# % keeps the sign of the left operand, so a negative offset can give a
                    // negative index, and the loop below adds the reel length until the index is
                    // in range. Example: stop 0, i 0, offset -2 and 20 symbols give -2, which
                    // becomes 18.
                    var symbolIndex = (reelStops[reelIndex] + i + _reelStopOffset) % numberOfSymbols;

                    while (symbolIndex < 0)
                    {
                        symbolIndex += numberOfSymbols;
                    }

                    _reelsModel.ReplaceSymbolInReel(reelIndex, symbolIndex, symbolsList[i]);
                }
            }

            Complete();
        }
    }
}
