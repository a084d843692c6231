using Buffalo;
using Raltero.Tests.App;
using Xunit;

namespace Raltero.Tests.SlotGames
{
    public class BuffaloTests
    {
        /// <summary>A spin paying a line of buffalos (F) at the init data's stampede multiplier or more sends the stampede to its view, one buffalo per winning cell.</summary>
        [Fact]
        public void A_buffalo_win_starts_the_stampede()
        {
            using var app = AppHarness.Boot();
            var game = GameLoad.Load(app, "buffalo");
            int buffalos = 0;
            game.Resolve<IBuffaloStampedePM>().StampedeRequested += count => buffalos = count;

            Assert.True(GameLoad.SpinUntil(app, game, () => buffalos > 0));
            Assert.InRange(buffalos, 3, 15);
        }
    }
}
