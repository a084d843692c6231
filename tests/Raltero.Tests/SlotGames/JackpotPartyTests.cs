/*
 * Loads jackpot_party, captures the result of one spin and, once the game is back in IDLE, reads
 * the reel model around each of the five reel stops.
 */
using System.Linq;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Services.SpinService.Data;
using Raltero.Slots.Services.SpinService.Signals;
using Raltero.Tests.App;
using Xunit;

namespace Raltero.Tests.SlotGames
{
    public class JackpotPartyTests
    {
        /// <summary>After a spin the reel grid is rebuilt: each reel's stop and its neighbours (wrapping round the strip) hold the result's three symbols.</summary>
        [Fact]
        public void A_spin_rebuilds_the_reels_around_the_stops_from_the_result()
        {
            using var app = AppHarness.Boot();
            var game = GameLoad.Load(app, "jackpot_party");
            var reels = game.Resolve<IReelsModel>();
            SpinResultVO result = null;
            game.Resolve<SpinResultReceivedSignal>().Event += r => result = r;

            GameLoad.SpinUntil(app, game, () => false, 1);
            Assert.True(app.App.RunUntil(() => GameLoad.State(game) == "IDLE", "IDLE", 10));
            for (var reel = 0; reel < 5; reel++)
            {
                int stop = result.ReelStops[reel], length = reels.GetNumberOfSymbolsOnReel(reel);
                // Reads the rows above, at and below the stop. Adding length before the modulo
                // keeps the row above in range: with 40 symbols, a stop of 0 reads indexes 39, 0
                // and 1.
                var shown = new[] { stop + length - 1, stop, stop + 1 }.Select(i => reels.GetSymbolOnReel(reel, i % length));
                Assert.Equal(result.ReelGridSymbols[reel], shown);
            }
        }
    }
}
