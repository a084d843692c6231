/*
 * Lower-cases every symbol on every reel of the reels model's current grid, writing each lowered
 * symbol back to the same reel and position, then completes at once.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.GlobalValues;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Reels.Providers;
using Raltero.Slots.Sequences;
using Raltero.Slots.Services.Providers;
using UnityEngine;

namespace Raltero.Slots.Reels.Tasks
{
    [SPKTask("MathModelCurrentGridToLower")]
    public class MathModelCurrentGridToLowerTask : AbstractTask
    {
        private readonly IReelsModel _reelsModel;

        public MathModelCurrentGridToLowerTask(IReelsModel reelsModel)
        {
            _reelsModel = reelsModel;
        }

        public override void Execute()
        {
            // Reel and symbol counts are read from the model again on each pass. Only the grid
            // selected when the task runs is touched, unlike MathModelToLower, which walks every
            // grid id.
            for (int reelIndex = 0; reelIndex < _reelsModel.GetNumberOfReels(); reelIndex++)
            {
                for (var i = 0; i < _reelsModel.GetNumberOfSymbolsOnReel(reelIndex); i++)
                {
                    var symbol = _reelsModel.GetSymbolOnReel(reelIndex, i);
                    string symToLow = symbol.ToLower();
                    _reelsModel.ReplaceSymbolInReel(reelIndex, i, symToLow);
                }
            }

            Complete();
        }
    }
}
