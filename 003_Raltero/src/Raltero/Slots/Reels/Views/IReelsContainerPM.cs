/*
 * Coordinates reel registration and the spin lifecycle for a reels container. Once
 * IsReadyToRegister is true or ReadyToRegister fires, reels and tile config are registered, and
 * then NotifyReelsRegistered marks the end of registration. Started and Completed bracket each
 * spin.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using Raltero.Slots.Reels.Data;
using Raltero.Slots.Tiles;
using Raltero.Slots.Tiles.Data;

namespace Raltero.Slots.Reels.Views
{
    public interface IReelsContainerPM
    {
        bool IsReadyToRegister { get; }
        event Action ReadyToRegister;
        event Action Completed;
        event Action Started;

        List<List<ITileView>> GetCurrentTilesInReels();
        void RegisterReel(IReelConfig reelConfig, Vector3 reelPosition, CreateTile createTileMethod);
        void RefreshReel(IReelConfig reelConfig);
        void RegisterTileConfig(TileConfigVO tileConfigVO);
        void RegisterCreateTileConditionWithReels(Func<int, int, bool> condition);
        void NotifyReelsRegistered();
    }
}
