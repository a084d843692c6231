/*
 * Defines a rectangular big-symbol area for each game mode: none in the base game, and reels 1 to
 * 3 by indexes 0 to 2 in free spins. BigSymbolBounds holds inclusive ranges and midpoints, which
 * are used to anchor the big mirror.
 */
using Raltero.Slots.GameStates;
using System.Collections.Generic;

namespace Raltero.Slots.GameFeatures.Mystery.Model
{
    public class BigSymbolModel : IBigSymbolModel
    {
        private readonly Dictionary<GameModeEnum, BigSymbolBounds?> _bigSymbols
            = new Dictionary<GameModeEnum, BigSymbolBounds?>();

        public BigSymbolModel()
        {
            _bigSymbols[GameModeEnum.BASEGAME] = null;
            _bigSymbols[GameModeEnum.FREESPINS] = new BigSymbolBounds(1, 3, 0, 2);
        }

        public BigSymbolBounds? GetBigSymbolBounds(GameModeEnum gameMode)
        {
            return _bigSymbols[gameMode];
        }

        /// <summary>
        /// A mode with null bounds contains no positions. A mode missing from the dictionary throws
        /// KeyNotFoundException.
        /// </summary>
        public bool Contains(GameModeEnum gameMode, int reel, int index)
        {
            if (_bigSymbols[gameMode].HasValue)
            {
                return _bigSymbols[gameMode].Value.Contains(reel, index);
            }

            return false;
        }
    }

    public struct BigSymbolBounds
    {
        public readonly int ReelMin;
        public readonly int ReelMid;
        public readonly int ReelMax;
        public readonly int IndexMin;
        public readonly int IndexMid;
        public readonly int IndexMax;

        public BigSymbolBounds(int reelMin, int reelMax, int indexMin, int indexMax)
        {
            ReelMin = reelMin;
            ReelMax = reelMax;
            // Integer division rounds the midpoint down. For reels 1 to 3, ReelMid = 1 + 2 / 2 =
            // 2; for indexes 0 to 2, IndexMid is 1, and for 0 to 3 it would also be 1.
            ReelMid = reelMin + (reelMax - reelMin) / 2;
            IndexMin = indexMin;
            IndexMax = indexMax;
            IndexMid = indexMin + (indexMax - indexMin) / 2;
        }

        public bool Contains(int reel, int index)
        {
            return reel >= ReelMin && reel <= ReelMax
                   && index >= IndexMin && index <= IndexMax;
        }
    }
}
