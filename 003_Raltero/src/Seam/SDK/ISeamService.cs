/*
 * Single entry point that toggles debug mode and hands out the four API clients. Each getter takes
 * options that default to null.
 */
using Seam.SDK.betconfig;
using Seam.SDK.Core;
using Seam.SDK.jackpots;
using Seam.SDK.slots;
using Seam.SDK.videobingo;

namespace Seam.SDK
{
    public interface ISeamService
    {
        void SetDebug(bool debug);
        SeamBetconfig GetSeamBetconfigClient(SeamOptions options = null);
        SeamJackpots GetSeamJackpotsClient(SeamOptions options = null);
        SeamSlots GetSeamSlotsClient(SeamOptions options = null);
        SeamVideobingo GetSeamVideobingoClient(SeamOptions options = null);
    }
}
