using System.Reflection;
using Raltero.Modules.Games;
using Raltero.Tests.App;
using UnityEngine;
using Xunit;

namespace Raltero.Tests.Classic
{
    /// <summary>The cards hall's games, loaded from the lobby as a cards machine's click loads them.</summary>
    public static class CardsGame
    {
        /// <summary>From the app at DASHBOARD, loads the game through the activation service; returns its instance once in GAME.</summary>
        public static Transform Load(AppHarness app, string gameId)
        {
            app.Resolve<IGameActivationService>().LoadGame(gameId, "cards_sublobby", 0);
            Assert.True(app.App.RunUntil(() => app.App.State == "GAME", "GAME", 30));
            return app.Resolve<IGameActivationModel>().GameInstance.transform;
        }

        /// <summary>A field of the game's own state, private ones too.</summary>
        public static T Get<T>(object target, string field) =>
            (T)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(target);
    }
}
