using System;
using Raltero.Modules.Games;
using Raltero.Slots.GameStates;
using Raltero.Slots.Keypad.BaseGame.SpinButton;
using Raltero.Slots.Services.SpinService.Data;
using Raltero.Slots.Services.SpinService.Signals;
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

        /// <summary>
        /// Spins (what the spin button does, pressed while the game is IDLE until it takes it) until <paramref name="ran"/> holds, at most
        /// <paramref name="spins"/> spins; each spin waits for its own result from the server (<paramref name="player"/> does what the
        /// player does each frame meanwhile, e.g. a bonus's picks). True when it ran.
        /// </summary>
        public static bool SpinUntil(AppHarness app, DiContainer game, Func<bool> ran, int spins = 40, Action player = null)
        {
            var results = 0;
            game.Resolve<SpinResultReceivedSignal>().Event += _ => results++;
            var spinButton = game.Resolve<ISpinButtonExecutor>();
            for (var spin = 1; spin <= spins && !ran(); spin++)
            {
                var before = results;
                Assert(app.App.RunUntil(() =>
                {
                    player?.Invoke();
                    if (results == before && !ran() && State(game) == "IDLE") spinButton.RequestSpin();
                    return results > before || ran();
                }, "spin " + spin, 120), "no result for spin " + spin + " (state " + State(game) + ")");
            }
            return ran();
        }

        /// <summary>Spins as above until a result the server sent carries the feature; returns that result.</summary>
        public static SpinResultVO SpinUntil(AppHarness app, DiContainer game, Func<SpinResultVO, bool> carriesFeature, int spins = 40, Action player = null)
        {
            SpinResultVO found = null;
            game.Resolve<SpinResultReceivedSignal>().Event += result => { if (found == null && carriesFeature(result)) found = result; };
            Assert(SpinUntil(app, game, () => found != null, spins, player), "no spin of " + spins + " carried the feature");
            return found;
        }

        /// <summary>The game state machine's current state.</summary>
        public static string State(DiContainer game) => game.TryResolve<GameFlowFSMWithoutEnum>()?.State.Name ?? game.Resolve<GameFlowFSM>().State.Name; // a game's own machine (riches_of_egypt) where no generic one is bound

        /// <summary>The value a result carries under key, null when it carries none.</summary>
        public static object Value(this SpinResultVO result, string key) => result.GameSpecificValues != null && result.GameSpecificValues.TryGetValue(key, out var value) ? value : null;

        public static System.Type TypeOf(string fullName) => typeof(Raltero.Slots.Installers.MasterInstaller).Assembly.GetType(fullName, true);

        static void Assert(bool condition, string message) => Xunit.Assert.True(condition, message);
    }
}
