using Raltero.Modules.Games;
using Raltero.Tests.App;
using UnityEngine;
using Zenject;

namespace Raltero.Tests.SlotGames
{
    /// <summary>The player picks the game in the lobby: LOADING_GAME loads its bundles and instantiates its `&lt;gameId&gt;_game` prefab, whose GameObjectContext runs the game's installers; the app reaches GAME.</summary>
    public static class GameLoad
    {
        public static DiContainer Load(AppHarness app, string gameId)
        {
            app.Resolve<IGameActivationService>().LoadGame(gameId);
            Assert(app.App.RunUntil(() => app.App.State == "GAME", "GAME", 30), gameId + " did not reach GAME");
            return app.Resolve<IGameActivationModel>().GameInstance.GetComponent<GameObjectContext>().Container;
        }

        public static System.Type TypeOf(string fullName) => typeof(Raltero.Slots.Installers.MasterInstaller).Assembly.GetType(fullName, true);

        static void Assert(bool condition, string message) => Xunit.Assert.True(condition, message);
    }
}
