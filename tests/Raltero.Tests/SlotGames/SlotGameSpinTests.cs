/*
 * Boots the app harness, loads each listed game by id from the lobby and plays one spin, capturing
 * its result through the spin-result signal.
 */
using Frame.Authentication;
using Raltero.Slots.Bets;
using Raltero.Slots.Services.SpinService.Data;
using Raltero.Slots.Services.SpinService.Signals;
using Raltero.Tests.App;
using Xunit;

namespace Raltero.Tests.SlotGames
{
    public class SlotGameSpinTests
    {
        /// <summary>The game loads from the lobby through its own installers and each spin takes its bet and pays its win on the server's token balance.</summary>
        [Theory]
        [InlineData("jackpot_party")]
        [InlineData("belvinia")]
        [InlineData("fenderrio")]
        [InlineData("ixnolio")]
        [InlineData("ixdefen")]
        [InlineData("diamond")]
        [InlineData("jackpot_boogie")]
        [InlineData("spk_classic777")]
        public void The_game_loads_from_the_lobby_and_spins_against_the_server(string gameId)
        {
            using var app = AppHarness.Boot();
            var game = GameLoad.Load(app, gameId);
            var user = app.Resolve<IUserModel>().User.Id;
            long before = app.App.Server.GetBalance(user, "token");
            SpinResultVO result = null;
            game.Resolve<SpinResultReceivedSignal>().Event += r => result = r;
            // The bet is read before the spin, so the balance check uses the stake that was in
            // force when it was taken.
            long bet = game.Resolve<IBetModel>().CurrentTotalBet;

            GameLoad.SpinUntil(app, game, () => false, 1);

            // A result without WinData counts as a win of 0.
            Assert.Equal(before - bet + (result.WinData?.TotalWin ?? 0), app.App.Server.GetBalance(user, "token"));
        }
    }
}
