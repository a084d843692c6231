/*
 * Gives the current spin's reel stops and grid symbols, the current, saved and previous results,
 * and the previous, current and next game state names. SaveCurrentResult and
 * RestoreSpinResultToSaved work as a pair to set a result aside and bring it back. SpinDataUpdated
 * reports changes.
 */
using System;
using System.Collections.Generic;
using Raltero.Slots.Services.SpinService.Data;
using UnityEngine;

namespace Raltero.Slots.Services.Providers
{
    public interface ISpinDataProvider {
        int[] GetReelStops();
        event Action SpinDataUpdated;
        List<List<string>> GetReelGridSymbols();
        string CurrentReelGridId { get; set; }
        string NextGameState { get; set; }
        string GameState { get; set; }
        string PreviousGameState { get; set; }
        SpinResultVO CurrentSpinResult { get; }
        SpinResultVO SavedSpinResult { get; }
        SpinResultVO PreviousSpinResult { get; }
        SpinResultVO PreviousSpinResultFromFreeSpinsTrigger { get; }
        void SaveCurrentResult();
        void RestoreSpinResultToSaved();
        bool HasGameSpecificValue( string paramName );
    }
}
