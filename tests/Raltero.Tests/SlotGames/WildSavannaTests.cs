using Raltero.Tests.App;
using WildSavanna;
using Xunit;

namespace Raltero.Tests.SlotGames
{
    public class WildSavannaTests
    {
        /// <summary>A spin paying a line of lions (F) sends the lion stampede to its view, one lion per winning cell.</summary>
        [Fact]
        public void A_lion_win_starts_the_lion_stampede()
        {
            using var app = AppHarness.Boot();
            var game = GameLoad.Load(app, "wild_savanna");
            var stampede = game.Resolve<ILionStampedePM>();
            int lions = 0;
            stampede.StampedeRequested += count => lions = count;

            Assert.True(GameLoad.SpinUntil(app, game, () => lions > 0));
            Assert.InRange(lions, 3, 15);
        }
    }
}
