using System.Collections.Generic;
using Frame.Authentication;
using Raltero.Slots.Services.SpinService;
using Raltero.Slots.Services.SpinService.Data;
using Raltero.Slots.Services.SpinService.Parsers;
using Raltero.Slots.Services.SpinService.Signals;
using Raltero.Tests.App;
using Xunit;

namespace Raltero.Tests.SlotGames
{
    /// <summary>Pelvonia (High5): the remote spin's records are parsed by the High5 parser; a winning record tumbles into the next, served from the same session.</summary>
    public class PelvoniaTests
    {
        [Fact]
        public void Remote_spin_records_are_parsed_and_a_tumble_is_followed_without_a_new_request()
        {
            using var app = AppHarness.Boot();
            var game = GameLoad.Load(app, "pelvonia.empress_of_time");
            Assert.IsType<High5SpinResultParser>(game.Resolve<ISpinResultParser>());
            string user = app.Resolve<IUserModel>().User.Id;
            var results = new List<SpinResultVO>();
            int tumble = -1;
            long balanceAtTumble = 0;
            game.Resolve<SpinResultReceivedSignal>().Event += result =>
            {
                results.Add(result);
                if (tumble < 0 && result.TumblingOccurs)
                {
                    tumble = results.Count - 1;
                    balanceAtTumble = app.App.Server.GetBalance(user, "token");
                }
            };

            Assert.True(GameLoad.SpinUntil(app, game, () => tumble >= 0 && results.Count > tumble + 1), "no tumble");
            Assert.NotEmpty(results[tumble].WinData.WinLines);
            Assert.Equal(balanceAtTumble, app.App.Server.GetBalance(user, "token"));
            Assert.Same(results[tumble + 1].High5SpinRecord, game.Resolve<IHigh5SpinResult>().GetCurrentHigh5SpinRecord());
        }
    }
}
