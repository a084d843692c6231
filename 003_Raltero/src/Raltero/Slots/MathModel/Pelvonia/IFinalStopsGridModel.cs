/*
 * Builds final symbol grids as lists of int lists, either from reel stops, replacements and
 * strips, or for tumbling from a new grid, a previous grid and the previous win coordinates. It
 * also finds winning coordinates as Vector2 arrays.
 */
namespace Raltero.Slots.MathModel.Pelvonia {
    using System.Collections.Generic;
    using UnityEngine;

    public interface IFinalStopsGridModel {
        List<List<int>> GetFinalPositionGrid(List<int> reelStops, List<int> reelReplacements, List<List<int>> reelStrips);

        List<List<int>> GetTumblingFinalPositionGrid(List<List<int>> newGrid, List<List<int>> previousGrid, List<Vector2> previousWinCoords);

        /// <summary>
        /// Reel-stop form of the overload below: it takes stops, replacements and strips in place
        /// of a finished grid.
        /// </summary>
        Vector2[] GetWinningCoordinatesForReelStops(List<int> reelStops, int symbol, int ofAKindCount, bool rightToLeft, List<int> reelReplacements, List<List<int>> reelStrips, bool bonus, List<int> multiplierSymbols);
        
        Vector2[] GetWinningCoordinatesForReelStops(List<List<int>> finalPositionGrid, int symbol, int ofAKindCount, bool rightToLeft, bool bonus, List<int> multiplierSymbols);

        /// <summary>
        /// Payline form: it takes a payline ID in place of the multiplier symbol list.
        /// </summary>
        Vector2[] GetWinningCoordinatesForPayline(List<List<int>> finalPositionGrid, int payLineSymbolType, int ofAKindCount,
            bool rightToLeft, int paylineId, bool isBonus);
    }
}
