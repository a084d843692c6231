/*
 * Read-only big win configuration: tier list and smaller tier sounds, flags for not restarting on
 * a tier and starting from the accumulated free spins win, and a tier index.
 */
using Raltero.Slots.WinPresentation.Features.BigWin.Data;
using System.Collections.Generic;

namespace Raltero.Slots.WinPresentation.Features.BigWin
{
    public interface IBigWinConfigModel
    {
        List<BigWinSmallTierSoundsVO> SmallerTierSounds { get; }
        List<BigWinTierVO> BigWinTiers { get; }
        bool ShouldNotRestartOnTier { get; }
        bool StartFromAccumulatedWinInFreespins { get; }
        int BigWinTierIndex { get; }
    }
}
