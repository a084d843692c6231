/*
 * Exposes free-spin state built from each spin result passed to UpdateFreeSpinsModel. This covers
 * the entering, in and exiting flags with matching events, spin counts, the multiplier, retrigger
 * state and running wins. It also carries roll-up settings and the game-specific values as an
 * object map keyed by string.
 */
using System;
using System.Collections.Generic;
using Scripts.Raltero.Slots.Animation;
using Raltero.Slots.Services.SpinService.Data;

namespace Raltero.Slots.Services.Providers {
    public interface IFreeSpinsModel {
        event Action Updated;
        event Action EnteringFreeSpins;
        event Action ExitingFreeSpins;
        bool IsEnteringFreespins { get; }
        bool IsInFreespins { get; }
        bool IsExitingFreeSpins { get; }
        long LastSpinRunningTotalWin();
        Dictionary<string, object> GameSpecificValues { get; }
        long BaseGameTotalWin { get; }
        long GetRunningTotalWin();
        bool HasRetriggerFeature { get; }
        bool IsRetriggeringFreespins { get; }
        int FreeSpinsAwarded { get; }
        int RemainingFreeSpins { get; }
        int TotalFreeSpins { get; }
        int FreeSpinsMultiplier { get; }
        bool RunningTotalShouldIncludeBaseGameWin { get; }
        bool ShouldDoInitialRollUp { get; }
        bool PlaySoundEachTick { get; }
        EaseType EaseType { get; }

        void UpdateFreeSpinsModel(SpinResultVO currentSpinResult); 
    }
}
