/*
 * Drives one reel. Configure supplies the reel settings, a tile factory and the max-tiles
 * callback. After that, StartSpin, StopSpin and QuickStopSpin move the reel and Tick advances it
 * by the elapsed seconds. It can also rebuild or force its tiles to a stop index, gate tile
 * creation through two-int conditions, and save and restore its current tiles.
 */
using System;
using System.Collections.Generic;

using Raltero.Slots.Reels.Data;
using Raltero.Slots.Tiles;
using UnityEngine;

namespace Raltero.Slots.Reels.Views
{
    public interface IReelSpinningStrategy {  
        event Action TileAnimationCompleted;
        int Index { get; }

        bool IsSpinning { get; }
        void StartSpin();
        void StopSpin(int stopIndex);
        void QuickStopSpin(int stopIndex);
        void Tick(float deltaSeconds);

        void Configure(IReelConfig config, CreateTile tileCreateMethod, GetMaxTilesInReels getMaxTilesInReels);
        void Update();
        void ForceUpdateToIndex(int index);
        void RebuildTilesModel(int reelStopIndex);
        void AddCreateTileCondition(Func<int, int, bool> condition);
        List<ITileView> GetCurrentTiles();
        void ClearTiles();
        void SaveCurrentTilesOnReel();
        void RestoreCurrentTilesOnReel();
    }
}
