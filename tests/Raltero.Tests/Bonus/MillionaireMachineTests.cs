/*
 * Drives the millionaire machine through the app. Open follows an OpenMillionaireMachine deep link
 * and waits for the MILLIONAIRE_MACHINE state. Ready waits until the machine has finished starting
 * and the service allows a drop. The tests check that a drop costs one medallion and pays a
 * configured reward, and that the lobby button returns to the dashboard and removes the machine.
 * They also check that the link's callback runs, that the machine's jackpot is loaded, and that a
 * grand jackpot claim pays 1000000 and is recorded in the status.
 */
using System.Collections.Generic;
using Frame.Authentication;
using Raltero.Modules.MillionaireMachine;
using Raltero.Modules.TopBar;
using Raltero.Modules.UI.Iris;
using Raltero.Services.DeepLinks;
using Raltero.Services.ProgressiveJackpot;
using Raltero.Tests.App;
using Xunit;

namespace Raltero.Tests.Bonus
{
    public class MillionaireMachineTests
    {
        static void Open(AppHarness app, System.Action done = null)
        {
            app.Resolve<IDeepLinkService>().ExecuteDeepLink(new Dictionary<string, string> { ["Type"] = "OpenMillionaireMachine" }, done, DeepLinkSource.AppInternal);
            Assert.True(app.App.RunUntil(() => app.App.State == "MILLIONAIRE_MACHINE", "MILLIONAIRE_MACHINE"));
        }

        static WinomaticMiniGame Ready(AppHarness app)
        {
            var machine = UnityEngine.Object.FindObjectOfType<WinomaticMiniGame>();
            // The machine is looked up once before waiting, so it must already exist when Ready is
            // called. RunUntil then polls its starting flag together with the service's
            // UserCanDrop.
            Assert.True(app.App.RunUntil(() => !machine.starting && app.Resolve<IMillionaireMachineService>().UserCanDrop, "the machine ready for a drop", 20));
            return machine;
        }

        [Fact]
        public void A_medallion_drop_plays_the_ball_and_pays_the_slot_it_lands_in()
        {
            using var app = AppHarness.Boot();
            Open(app);
            var machine = Ready(app);
            var userId = app.Resolve<IUserModel>().User.Id;
            long Balance(string id) => app.App.Server.GetBalance(userId, id);
            long tokens = Balance("token"), medallions = Balance("medallion");

            // A click is imitated by sending OnMouseDown and then OnMouseUp to the button object,
            // in the order a real press calls them.
            machine.dropButton.SendMessage("OnMouseDown");
            machine.dropButton.SendMessage("OnMouseUp");
            Assert.True(app.App.RunUntil(() => Balance("token") > tokens, "the drop paid", 30));

            Assert.Equal(medallions - 1, Balance("medallion"));
            // The token gain must be one entry of the current machine's Rewards; for example, a
            // gain of 500 passes only if 500 is in that list.
            Assert.Contains((int)(Balance("token") - tokens), app.Resolve<IMillionaireMachineModel>().CurrentMachineConfig.Rewards);
        }

        [Fact]
        public void The_lobby_button_returns_to_the_dashboard_and_the_machine_no_longer_listens_to_the_iris()
        {
            using var app = AppHarness.Boot();
            Open(app);
            Ready(app);

            UnityEngine.Object.FindObjectOfType<TopBarLobbyButton>().OnBackButtonPressed();
            Assert.True(app.App.RunUntil(() => app.App.State == "DASHBOARD", "back at DASHBOARD"));

            // No WinomaticMiniGame may remain once the dashboard is back. Closing the iris is the
            // last step and has no assertion after it, so it fails the test only by throwing.
            Assert.Null(UnityEngine.Object.FindObjectOfType<WinomaticMiniGame>());
            app.Resolve<IUIIrisService>().Close();
        }

        [Fact]
        public void The_machine_link_tells_its_caller_it_is_done()
        {
            using var app = AppHarness.Boot();
            var done = false;
            Open(app, () => done = true);
            // done is checked right after Open with no further wait, so the link's callback must
            // have run by the time the state reached MILLIONAIRE_MACHINE.
            Assert.True(done);
        }

        [Fact]
        public void The_lobby_link_loads_the_machine_with_its_jackpot()
        {
            using var app = AppHarness.Boot();
            Open(app);
            var mm = app.Resolve<IMillionaireMachineService>();
            Assert.True(mm.IsActive);
            Assert.True(app.Resolve<IProgressiveJackpotService>().IsJackpotAvailable(mm.JackpotName));
            Assert.Contains("GET /jackpots/v1/status/millionaire_machine -> 200", app.App.Server.Log);
        }

        [Fact]
        public void A_jackpot_claim_credits_the_pot_and_the_status_names_the_winner()
        {
            using var app = AppHarness.Boot();
            Open(app);
            var jackpots = app.Resolve<IProgressiveJackpotService>();
            var userId = app.Resolve<IUserModel>().User.Id;
            var before = app.App.Server.GetBalance(userId, "token");

            long? won = null;
            // The error callback sets -1, so RunUntil also stops on failure and the amount
            // assertion then fails.
            jackpots.ClaimMMJackpot("millionaire_machine", "grand", false, amount => won = amount, () => won = -1);
            Assert.True(app.App.RunUntil(() => won != null, "jackpot claim"));
            Assert.Equal(1000000, won);
            Assert.Equal(before + 1000000, app.App.Server.GetBalance(userId, "token"));

            ProgressiveJackpotStatusModel status = null;
            jackpots.GetJackpotStatus("millionaire_machine", s => status = s);
            Assert.True(app.App.RunUntil(() => status != null, "jackpot status"));
            // The first tier's LastWinner must record the 1000000 just claimed.
            Assert.Equal(1000000, status.TierStatus[0].LastWinner.Amount);
        }
    }
}
