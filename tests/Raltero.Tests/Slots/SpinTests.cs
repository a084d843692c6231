using System.Collections.Generic;
using System.Linq;
using Raltero.Modules.Games;
using Raltero.Slots.Services.SpinService;
using Raltero.Slots.Services.SpinService.Data;
using Raltero.Slots.Services.SpinService.Signals;
using Xunit;
using Zenject;

namespace Raltero.Tests.Slots
{
    public class SpinTests
    {
        [Fact(Skip = "Waits on issue 5: the game's load sequence now runs (MathModelInitRequest, LoadAvailableCoinValues) but the init request fires DebugSuccessAnalyticSignal, declared by the app's AnalyticDataInstaller, which this scene lacks (adding it needs the GrandUser user model)")]
        public void A_spin_goes_to_the_server_and_back_through_the_parser_taking_the_bet_and_crediting_the_win()
        {
            using var h = new SlotsHarness();
            h.LoginAsGuest();
            h.CreateGame();
            var spins = h.GameContainer.Resolve<ISpinService>();
            var received = new List<SpinResultVO>();
            h.GameContainer.Resolve<SpinResultReceivedSignal>().Event += received.Add;

            long balance = h.Server.GetBalance(h.UserId, "token");
            long won = 0;
            for (int spin = 1; spin <= 12 && (won == 0 || spin <= 3); spin++)
            {
                // Free spins come back in the same session and are handed out without a new request.
                while (received.Count > 0 && spins.SpinRecordsLeft > 0) spins.RequestSpin(1, 100);
                received.Clear();
                spins.RequestSpin(1, 100);
                SlotsHarness.RunUntil(() => received.Count > 0);

                GameSessionVO session = spins.GetCurrentGameSession();
                Assert.Equal(SlotsHarness.GameId, session.GameId);
                SpinResultVO result = received[0];
                Assert.Equal(3, result.ReelStops.Length);
                Assert.Equal(result.WinData.WinLines.Sum(l => l.WinValue), result.WinData.TotalWin);
                balance += session.GameSessionWin - 100;
                won += session.GameSessionWin;
                Assert.Equal(balance, h.Server.GetBalance(h.UserId, "token"));
            }
            Assert.True(won > 0, "no win in a dozen spins");
        }

        [Fact(Skip = "Waits on issue 5: the reconnect dialog's bundle is not loaded in the game's scene")]
        public void A_bet_above_the_balance_is_refused_and_the_error_reaches_the_app()
        {
            using var h = new SlotsHarness();
            h.LoginAsGuest();
            h.CreateGame();
            var errors = new List<SpinServiceErrorSignal>();
            h.SceneContainer.Resolve<SignalBus>().Subscribe<SpinServiceErrorSignal>(errors.Add);
            var received = 0;
            h.GameContainer.Resolve<SpinResultReceivedSignal>().Event += _ => received++;
            long balance = h.Server.GetBalance(h.UserId, "token");

            h.GameContainer.Resolve<ISpinService>().RequestSpin(5000, 100);
            SlotsHarness.RunUntil(() => errors.Count > 0);

            Assert.Equal("Insufficient balance", errors[0].ErrorMsg);
            Assert.Equal(0, received);
            Assert.Equal(balance, h.Server.GetBalance(h.UserId, "token"));
        }
    }
}
