/*
 * Overwrites a rectangle of the reels model with symbols taken in turn from a comma-separated list
 * that is parsed once at construction. The rectangle runs from a start reel and tile to an end
 * reel and tile, both inclusive, and the list wraps around when the rectangle holds more cells
 * than symbols.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Sequences;

namespace Raltero.Slots.Reels.Tasks
{
    [SPKTask("MathModelReplaceFromToWith")]
    [SPKParameter("From Reel Position", typeof(int), Index = 0)]
    [SPKParameter("From Tile Position", typeof(int), Index = 1)]
    [SPKParameter("To Reel Position", typeof(int), Index = 2)]
    [SPKParameter("To Tile Position", typeof(int), Index = 3)]
    [SPKParameter("With Symbols", typeof(string), Index = 4)]
    [Description("A comma separated list of symbol-IDs")]
    public class MathModelReplaceFromToWithTask : AbstractTask
    {
        private readonly int _reelFrom;
        private readonly int _indexFrom;
        private readonly int _reelTo;
        private readonly int _indexTo;
        private readonly List<string> _symbols;
        private readonly IReelsModel _reelsModel;

        public MathModelReplaceFromToWithTask(int reelFrom, int indexFrom, int reelTo, int indexTo, string symbols,
            IReelsModel reelsModel)
        {
            _reelTo = reelTo;
            _indexTo = indexTo;
            _reelFrom = reelFrom;
            _indexFrom = indexFrom;
            _reelsModel = reelsModel;
            _symbols = symbols.Split(',').ToList();
        }

        public override void Execute()
        {
            var i = 0;

            // Tiles form the outer loop and reels the inner one, so symbols fill row by row. With
            // reels 0 to 2, tiles 1 to 2 and symbols "A,B", the writes are (0,1)=A, (1,1)=B,
            // (2,1)=A, (0,2)=B, (1,2)=A, (2,2)=B. A start above its end writes nothing.
            for(var tilePosition=_indexFrom; tilePosition<= _indexTo; tilePosition++)
            {
                for (var reelPosition = _reelFrom; reelPosition <= _reelTo; reelPosition++)
                {
                    _reelsModel.ReplaceSymbolInReel(reelPosition, tilePosition, _symbols[i++ % _symbols.Count]);
                }
            }

            Complete();
        }
    }
}
