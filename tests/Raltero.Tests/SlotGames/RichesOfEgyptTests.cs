using System.Collections.Generic;
using Frame.Authentication;
using Raltero.Slots.GameStates;
using Raltero.Slots.Services.SpinService;
using Raltero.Slots.Services.SpinService.Data;
using Raltero.Slots.Services.SpinService.Signals;
using Raltero.Tests.App;
using Xunit;

namespace Raltero.Tests.SlotGames
{
    public class RichesOfEgyptTests
    {
        /// <summary>Three scatters (S) award free spins: the game plays every free spin record of the session in FREESPINS without a new bet, then waits idle for the player.</summary>
        [Fact]
        public void Scatters_award_free_spins_played_from_the_session_without_a_bet()
        {
            using var app = AppHarness.Boot();
            var game = GameLoad.Load(app, "riches_of_egypt");
            string user = app.Resolve<IUserModel>().User.Id;
            var visited = new List<string>();
            game.Resolve<GameFlowFSMWithoutEnum>().OnTransitioned(t => visited.Add(t.Destination.Name));
            var results = new List<SpinResultVO>();
            game.Resolve<SpinResultReceivedSignal>().Event += results.Add;

            var first = GameLoad.SpinUntil(app, game, r => r.NextGameState == "FREESPINS");
            long paid = app.App.Server.GetBalance(user, "token"); // the session's win is paid with the triggering spin
            Assert.True(app.App.RunUntil(() => GameLoad.State(game) == "IDLE", "IDLE", 30));
            Assert.Contains("FREESPINS", visited);
            Assert.Equal(0, game.Resolve<ISpinService>().SpinRecordsLeft);
            Assert.Equal(6, results.Count - results.IndexOf(first)); // the trigger and its 5 free spins
            Assert.Equal(paid, app.App.Server.GetBalance(user, "token")); // no bet for the free spins
        }
    }
}
