using System.Collections.Generic;
using System.Reflection;
using Games.ScriptsOnly.Scripts.Features.DoubleWheel;
using Raltero.Slots.Services.SpinService;
using Raltero.Tests.App;
using UnityEngine;
using Xunit;

namespace Raltero.Tests.SlotGames
{
    /// <summary>WofVegas: a spin whose result carries a double spin turns both wheels to the drawn prize and multiplier.</summary>
    public class WofVegasTests
    {
        [Fact]
        public void Double_wheel_turns_both_wheels_to_the_drawn_prize_and_multiplier_whose_product_the_session_pays()
        {
            using var app = AppHarness.Boot();
            var game = GameLoad.Load(app, "wof_vegas");
            var view = Object.FindObjectOfType<DoubleWheelView>();
            Transform Group(string field) => (Transform)typeof(DoubleWheelView).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(view);
            var config = game.Resolve<DoubleWheelConfigVO>();

            var result = GameLoad.SpinUntil(app, game, r => r.Value("DOUBLE_SPIN") != null);
            var spin = (Dictionary<string, object>)result.Value("DOUBLE_SPIN");
            int prizeIndex = System.Convert.ToInt32(spin["prizeIndex"]), multiplierIndex = System.Convert.ToInt32(spin["multiplierIndex"]);

            Assert.True(app.App.RunUntil(() => Quaternion.Angle(Group("_wofWheelGroup").localRotation, Quaternion.Euler(0, 0, -360 / config.wofWheelValues.Count * prizeIndex)) < 0.01f
                && Quaternion.Angle(Group("_multiWheelGroup").localRotation, Quaternion.Euler(0, 0, -360 / config.multiplierWheelValues.Count * multiplierIndex)) < 0.01f, "wheels turned", 5));
            long payout = System.Convert.ToInt64(spin["payout"]);
            Assert.Equal(System.Convert.ToInt64(spin["prizeValue"]) * System.Convert.ToInt64(spin["multiplierValue"]), payout);
            Assert.Equal(result.WinData.TotalWin + payout, game.Resolve<ISpinService>().GetCurrentGameSession().GameSessionWin);
        }
    }
}
