/*
 * Declares a stepper-style reels view. It is filled from symbol providers, given target stops and
 * then spun, stopped or quick-stopped. Spin type, anticipation and nudge are set on it from
 * outside.
 */
using System.Collections.Generic;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Tiles;

namespace Raltero.Slots.Reels.Stepper.Views {
    public interface IReelsContainerStepperView {
        void Populate(ReelSymbolsProvider[] reelSymbolProviders);
        void UpdateVisibleTiles(int[] reelStops);
        void SetReelStops(int[] reelStops, ReelSymbolsProvider[] reelSymbolProviders);
        void Spin();
        void Stop();
        void QuickStop();
        void SetSpinType(int spinType, bool skippable = false);
        void SetReelsAnticipation(float anticipationType);
        void SetReelsNudge(float nudgeType);
        List<ITileView> GetTilesOnReel(int reelIndex);
    }
}
