/*
 * Exposes session state: collectible counts keyed by int, the number of collectibles required,
 * typed mini-game spin parameters, bingo and card totals, free-round status and the engine version
 * string.
 */
using System.Collections.Generic;

namespace com.norvedor.videobingo
{
    public interface IMesmoSessionState
    {
        Dictionary<int, int> GetCollectibles();

        int GetCollectiblesRequired();

        IMiniGameSpinParams GetMiniGameSpinParams<T>() where T : IMiniGameSpinParams;

        int TotalBingos { get; }

        int TotalCards { get; }

        bool IsFreeRoundEnabled();

        string GetGameEngineVersion();
    }
}
