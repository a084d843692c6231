/*
 * Lower-cases every symbol in every reel grid the reels model knows and rewrites each one in
 * place, selecting each grid id in turn. Afterwards it selects the grid id that was current before
 * the run and completes.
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
    [SPKTask("MathModelToLower")]
    public class MathModelToLowerTask : AbstractTask
    {
        private readonly IReelsModel _reelsModel;

        public MathModelToLowerTask(IReelsModel reelsModel)
        {
            _reelsModel = reelsModel;
        }

        public override void Execute()
        {
            var initialReelGridId = _reelsModel.GetReelGridId();
            var allReelGridIds = _reelsModel.GetReelGridIds();
            foreach (var reelGridId in allReelGridIds)
            {
                // Selecting the grid before the nested loops means the reel count, the symbol
                // reads and the replacements all run with this grid id selected.
                _reelsModel.SetReelGridId(reelGridId);
                for (int reelIndex = 0; reelIndex < _reelsModel.GetNumberOfReels(); reelIndex++)
                {
                    for (var i = 0; i < _reelsModel.GetNumberOfSymbolsOnReel(reelIndex); i++)
                    {
                        var symbol = _reelsModel.GetSymbolOnReel(reelIndex, i);
                        string symToLow = symbol.ToLower();
                        _reelsModel.ReplaceSymbolInReel(reelIndex, i, symToLow);
                    }
                }
            }

            // Restoring the starting selection lets later tasks see the same current grid as
            // before this task ran.
            _reelsModel.SetReelGridId(initialReelGridId);
            Complete();
        }
    }
}
