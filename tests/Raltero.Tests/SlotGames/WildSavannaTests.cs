using Raltero.Tests.App;
using WildSavanna;
using Xunit;

namespace Raltero.Tests.SlotGames
{
    public class WildSavannaTests
    {
        /// <summary>A spin paying a line of lions (F) enters LION_STAMPEDE: the lions run from the start point to the end point, one lion per winning cell (a lioness more from 4 and 6), and the state ends when the last one is hidden.</summary>
        [Fact]
        public void A_lion_win_runs_the_lion_stampede_to_its_end()
        {
            using var app = AppHarness.Boot();
            var game = GameLoad.Load(app, "wild_savanna");
            var stampede = game.Resolve<ILionStampedePM>();
            int lions = 0, ended = 0;
            stampede.StampedeRequested += count => lions = count;
            game.Resolve<ILionStampedeExecutor>().Completed += () => ended++;

            Assert.True(GameLoad.SpinUntil(app, game, () => ended > 0));
            Assert.InRange(lions, 3, 15);
            Assert.True(app.App.RunUntil(() => GameLoad.State(game) == "IDLE", "IDLE", 5));
        }
    }
}
