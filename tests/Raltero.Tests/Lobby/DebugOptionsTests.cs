using System.Linq;
using Raltero.Modules.Games;
using Raltero.Tests.App;
using Xunit;

namespace Raltero.Tests.Lobby
{
    public class DebugOptionsTests
    {
        /// <summary>The debug panel's Games options: the game picked by its GameId is loaded by Load Game (iris closed, HUD hidden first); the app reaches GAME with it.</summary>
        [Fact]
        public void Load_Game_opens_the_picked_game()
        {
            using var app = AppHarness.Boot();
            var options = SRDebug.Instance.OptionContainers.OfType<GamesSROptions>().Single();

            options.GameId = GameId.stars_and_sevens;
            options.LoadGame();

            Assert.True(app.App.RunUntil(() => app.App.State == "GAME", "GAME", 30), "Load Game did not reach GAME");
            Assert.Equal("stars_and_sevens", app.Resolve<IGameActivationModel>().GameId);
        }
    }
}
