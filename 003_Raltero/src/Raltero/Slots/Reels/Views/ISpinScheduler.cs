/*
 * Runs a spin across all reels: Init, then Start, then RequestStop with the result or
 * RequestQuickStop, ending with Completed. It can also jump reels straight to stops, rebuild tiles
 * from stops, and save and restore the tiles on the reels.
 */
using System;

using Raltero.Slots.Services.SpinService.Data;
using Raltero.Slots.Tiles;
using UnityEngine;

namespace Raltero.Slots.Reels.Views {
    /// <summary>
    /// UpdateAnimationClip and DoNotUpdateAnimationClip are aliases of the first two values, 0 and
    /// 1.
    /// </summary>
    public enum ReelChangeAnimationConfig {
        ChangeOnSpinStart,
        NotChangeOnSpinStart,
        UpdateAnimationClip = ChangeOnSpinStart,
        DoNotUpdateAnimationClip = NotChangeOnSpinStart
    }

    public interface ISpinScheduler 
    {
        void Init();
        void Start();
        void RequestStop(SpinResultVO spinResult);
        void RequestQuickStop();
        void ForceReelStops(int[] reelStops);
        void RestoreTilesModel(int[] reelStops);
        bool IsSpinning();
        bool IsQuickStopRequested();
        event Action QuickStopRequested;
        event Action Completed;
        event Action ReelsRegistered;
        void ClearTiles();
        void SaveCurrentTilesOnReels();
        void RestoreSavedCurrentTilesOnReels();
        bool WasQuickStopRequested();

    }
}
