/*
 * Stores, for each game mode, the tile indexes on each reel that hold mystery symbols, and answers
 * whether a given reel and index is one of them.
 */
using Raltero.Slots.GameStates;
using System.Collections.Generic;

namespace Raltero.Slots.GameFeatures.Mystery.Model
{
    public class MysteryRevealModel : IMysteryRevealModel
    {
        private readonly Dictionary<GameModeEnum, List<List<int>>> _reelIndexes
            = new Dictionary<GameModeEnum, List<List<int>>>();

        public void Populate(Dictionary<string, List<int>> mysteryReelIndexes, GameModeEnum gameMode)
        {
            var indexes = new List<List<int>>(mysteryReelIndexes.Count);
            for (int i = 0; i < mysteryReelIndexes.Count; i++)
            {
                // Keys must run reel1 to reelN, where N is the entry count, and list position i
                // holds reel i+1. A gap in the keys throws KeyNotFoundException.
                var list = mysteryReelIndexes["reel" + (i + 1)];
                indexes.Add(list);
            }

            _reelIndexes[gameMode] = indexes;
        }

        public bool Contains(GameModeEnum gameMode, int reel, int index)
        {
            var indexes = _reelIndexes[gameMode];
            // Reels beyond the populated count have no mystery positions. A mode that was never
            // populated throws KeyNotFoundException.
            return reel < indexes.Count && indexes[reel].Contains(index);
        }
    }
}
