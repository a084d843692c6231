/*
 * Creates video bingo, slots, jackpots and bet config clients from the stored SeamEnvironment and
 * the caller's SeamOptions. Every Get call builds a brand-new client, so nothing is cached or
 * shared between calls.
 */
using Seam.SDK.betconfig;
using Seam.SDK.Core;
using Seam.SDK.jackpots;
using Seam.SDK.slots;
using Seam.SDK.videobingo;

namespace Seam.SDK
{
    /// <summary>
    /// Hands out the game clients, each built against the one environment given at construction.
    /// </summary>
    public class SeamService : ISeamService
    {
        private readonly SeamEnvironment environment;

        public SeamService(SeamEnvironment environment)
        {
            this.environment = environment;
        }

        /// <summary>
        /// Writes the static SeamOptions.GlobalDebug, so the setting affects every client in the
        /// process, not just the ones this service creates.
        /// </summary>
        public void SetDebug(bool debug)
        {
            SeamOptions.GlobalDebug = debug;
        }

        public SeamBetconfig GetSeamBetconfigClient(SeamOptions options = null)
        {
            // A null options gets a fresh default SeamOptions on each call. The environment values
            // are all strings passed by position, so their order must match Build's parameters
            // here and in the three methods below; a swap would still compile.
            return SeamBetconfigClient.Builder().Build(environment.region, environment.stage, environment.endPoint, environment.appId, environment.appSecret, environment.userSecret, environment.masterSecret, options ?? new SeamOptions());
        }

        public SeamJackpots GetSeamJackpotsClient(SeamOptions options = null)
        {
            return SeamJackpotsClient.Builder().Build(environment.region, environment.stage, environment.endPoint, environment.appId, environment.appSecret, environment.userSecret, environment.masterSecret, options ?? new SeamOptions());
        }

        public SeamSlots GetSeamSlotsClient(SeamOptions options = null)
        {
            return SeamSlotsClient.Builder().Build(environment.region, environment.stage, environment.endPoint, environment.appId, environment.appSecret, environment.userSecret, environment.masterSecret, options ?? new SeamOptions());
        }

        public SeamVideobingo GetSeamVideobingoClient(SeamOptions options = null)
        {
            return SeamVideobingoClient.Builder().Build(environment.region, environment.stage, environment.endPoint, environment.appId, environment.appSecret, environment.userSecret, environment.masterSecret, options ?? new SeamOptions());
        }
    }
}
