using System;
using System.Collections.Generic;
using System.Linq;
using Raltero.Slots.GameStates;
using Raltero.Slots.Services.SpinService;
using Raltero.Tests.App;
using Xunit;

namespace Raltero.Tests.SlotGames
{
    public class High5GamesTests
    {
        /// <summary>
        /// Each game's own free spins: three scatters award them, and the game's FREESPINS and FREESPINS_NEXT states take turns,
        /// one free-spin record of the session each, until the awarded spins are played; then the win outro and IDLE.
        /// </summary>
        [Theory]
        [InlineData("belvinia")]
        [InlineData("fenderrio")]
        [InlineData("ixnolio")]
        [InlineData("ixdefen")]
        public void Scatters_award_free_spins_that_the_games_free_spin_states_play_one_record_each(string gameId)
        {
            using var app = AppHarness.Boot();
            var game = GameLoad.Load(app, gameId);
            var visited = new List<string>();
            game.Resolve<GameFlowFSMWithoutEnum>().OnTransitioned(t => visited.Add(t.Destination.Name));

            var trigger = GameLoad.SpinUntil(app, game, r => r.NextGameState == "FREESPINS", 5);
            Assert.True(app.App.RunUntil(() => GameLoad.State(game) == "IDLE", "IDLE", 30));

            var played = visited.SkipWhile(s => s != "FREESPINS").TakeWhile(s => s != "WIN_OUTRO").ToList();
            Assert.Equal(new[] { "FREESPINS", "FREESPINS_NEXT", "FREESPINS", "FREESPINS_NEXT", "FREESPINS" }, played);
            Assert.Equal(played.Count, Convert.ToInt32(trigger.Value("freespins")));
            Assert.Equal(0, game.Resolve<ISpinService>().SpinRecordsLeft);
        }
    }
}
