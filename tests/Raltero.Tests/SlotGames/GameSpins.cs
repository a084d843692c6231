using System;
using System.Collections.Generic;
using Raltero.Slots.Keypad.BaseGame.SpinButton;
using Raltero.Slots.Services.SpinService.Data;
using Raltero.Slots.Services.SpinService.Signals;
using Raltero.Tests.App;
using Xunit;
using Zenject;

namespace Raltero.Tests.SlotGames
{
    /// <summary>Presses spin (what the spin button does) until a result the server sent carries the feature; returns that result.</summary>
    public static class GameSpins
    {
        public static SpinResultVO SpinUntil(AppHarness app, DiContainer game, Func<SpinResultVO, bool> carriesFeature, int maxSpins = 40)
        {
            var received = new List<SpinResultVO>();
            var signal = game.Resolve<SpinResultReceivedSignal>();
            signal.Event += received.Add;
            try
            {
                for (int spin = 0; spin < maxSpins; spin++)
                {
                    received.Clear();
                    game.Resolve<ISpinButtonExecutor>().RequestSpin();
                    Assert.True(app.App.RunUntil(() => received.Count > 0, "spin result", 10), "no spin result");
                    if (carriesFeature(received[0])) return received[0];
                }
            }
            finally
            {
                signal.Event -= received.Add;
            }
            throw new Xunit.Sdk.XunitException($"no spin of {maxSpins} carried the feature");
        }

        /// <summary>The value a result carries under key, null when it carries none.</summary>
        public static object Value(this SpinResultVO result, string key) => result.GameSpecificValues != null && result.GameSpecificValues.TryGetValue(key, out var value) ? value : null;
    }
}
