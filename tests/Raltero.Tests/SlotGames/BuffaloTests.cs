using Buffalo;
using Raltero.Tests.App;
using Xunit;

namespace Raltero.Tests.SlotGames
{
    public class BuffaloTests
    {
        /// <summary>A spin paying a line of buffalos (F) at the init data's stampede multiplier or more enters BUFFALO_STAMPEDE: the stampede's animation runs, one buffalo per winning cell, and the state ends when the animation's state exits.</summary>
        [Fact]
        public void A_buffalo_win_runs_the_stampede_to_its_end()
        {
            using var app = AppHarness.Boot();
            var game = GameLoad.Load(app, "buffalo");
            int buffalos = 0, ended = 0;
            game.Resolve<IBuffaloStampedePM>().StampedeRequested += count => buffalos = count;
            game.Resolve<IBuffaloStampedeExecutor>().Completed += () => ended++;

            Assert.True(GameLoad.SpinUntil(app, game, () => ended > 0));
            Assert.InRange(buffalos, 3, 15);
            Assert.True(app.App.RunUntil(() => GameLoad.State(game) == "IDLE", "IDLE", 5));
        }
    }
}
