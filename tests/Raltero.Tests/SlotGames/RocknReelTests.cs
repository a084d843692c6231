/*
 * Runs rocknreel spins through the app harness against the test server. The first test spins until
 * a result offers options, then follows the coin prize's offer into the win box and the server
 * balance. The second test spins six times and checks the positionOffset of every visible tile.
 */
using System.Collections.Generic;
using Frame.Authentication;
using Raltero.Slots.Keypad.BaseGame.Win;
using Raltero.Slots.Services.SpinService;
using Raltero.Tests.App;
using Xunit;

namespace Raltero.Tests.SlotGames
{
    /// <summary>RocknReel: a spin offering prizes has its coin prize claimed through the claim route, credited once and rolled up in the win box; the middle reel draws its tiles offset.</summary>
    public class RocknReelTests
    {
        [Fact]
        public void Coin_prize_is_claimed_credited_by_the_server_and_rolled_up_in_the_win_box()
        {
            using var app = AppHarness.Boot();
            var game = GameLoad.Load(app, "rocknreel");
            string user = app.Resolve<IUserModel>().User.Id;
            long shown = -1;
            game.Resolve<IWinBoxPM>().OnShowWinAmount += amount => shown = amount;
            long before = app.App.Server.GetBalance(user, "token");

            var result = GameLoad.SpinUntil(app, game, r =>
            {
                if (r.Value("options") != null) return true;
                before = app.App.Server.GetBalance(user, "token"); // the balance before the next spin
                return false;
            });
            // The options value is read as nested dictionaries, and its coinPrize entry holds the
            // offered amount.
            var coinPrize = (Dictionary<string, object>)((Dictionary<string, object>)result.Value("options"))["coinPrize"];
            long offer = System.Convert.ToInt64(coinPrize["offer"]);

            // The win box counts up to the line win plus the offer.
            Assert.True(app.App.RunUntil(() => shown == result.WinData.TotalWin + offer, "coin prize rolled up", 5));
            var session = game.Resolve<ISpinService>().GetCurrentGameSession();
            // The server balance loses one stake, BaseBet times CoinValue, and gains the session
            // win and the offer, each exactly once.
            Assert.Equal(before - session.BaseBet * session.CoinValue + session.GameSessionWin + offer, app.App.Server.GetBalance(user, "token"));
        }

        [Fact]
        public void Middle_reel_shifts_its_tiles_alternately_and_pooled_tiles_carry_no_shift_to_other_reels()
        {
            using var app = AppHarness.Boot();
            var game = GameLoad.Load(app, "rocknreel");
            GameLoad.SpinUntil(app, game, () => false, 6);
            Assert.True(app.App.RunUntil(() => GameLoad.State(game) == "IDLE", "IDLE", 10));

            var tiles = game.Resolve<Raltero.Slots.Reels.Models.IVisibleStoppedTilesModel>();
            for (var reel = 0; reel < 5; reel++)
                foreach (Raltero.Slots.Tiles.TileView tile in tiles.GetTilesOnReel(reel))
                    Assert.Equal(reel != 2 ? 0f : tile.Index % 2 == 0 ? -0.2f : 0.2f, tile.positionOffset);
        }
    }
}
