/*
 * Checks dashboard host notifications and terms-of-service prompts in the booted app, with app
 * reloads as the trigger. Reload forces a restart and waits until the orchestrator has passed
 * through RESTART and come back to DASHBOARD. HostOnAfterReload first enables host notifications
 * in the fake server's feature config, then reloads, so the dashboard entry after the restart
 * shows the host's intro. The tests control which onboarding steps are already complete, which
 * decides the intro that shows. They also show that the host keeps to one note at a time, and that
 * a changed ToS version is asked for again at the next login.
 */
using System.Collections.Generic;
using System.Linq;
using Frame.Analytics;
using Frame.Authentication;
using Frame.Orchestration;
using Raltero.Modules.Analytics;
using Raltero.Modules.Games;
using Raltero.Modules.GrandUsers;
using Raltero.Modules.HostNotifications;
using Raltero.Modules.RefreshAppService;
using Raltero.Tests.App;
using Xunit;
using Zenject;

namespace Raltero.Tests.Lobby
{
    public class HostAndLegalTests
    {
        static List<string> Reload(AppHarness app)
        {
            var states = new List<string>();
            // Records every transition's destination from here on, so the RESTART leg can be
            // checked after the app has already gone back to DASHBOARD.
            app.Resolve<AppOrchestrator>().OnTransitioned(t => states.Add(t.Destination));
            app.Resolve<IRefreshAppService>().ForceRestart();
            // Waiting on DASHBOARD alone could pass at once, since the app is already there before
            // the restart. RESTART must have been seen as well.
            Assert.True(app.App.RunUntil(() => states.Contains("RESTART") && app.App.State == "DASHBOARD", "the reload", 30));
            return states;
        }

        static List<HostShownSignal> HostOnAfterReload(AppHarness app)
        {
            var shown = new List<HostShownSignal>();
            // Subscribes before the reload so the intro's signal is not missed. The server flag is
            // set first so that the restarted session reads it.
            app.Resolve<SignalBus>().Subscribe<HostShownSignal>(shown.Add);
            app.App.Server.Settings.FeatureConfig["hostNotifications.isEnabled"] = true;
            Reload(app);
            Assert.True(app.App.RunUntil(() => shown.Count == 1, "the host's intro", 10));
            return shown;
        }

        [Fact]
        public void The_first_dashboard_intro_pages_through_the_hosts_text_then_completes_its_ftues_and_loads_its_game()
        {
            using var app = AppHarness.Boot();
            var shown = HostOnAfterReload(app);

            var presses = 0;
            // Presses nextPage once per frame until the press fails. presses counts only the
            // presses that worked, and above 9 the loop stops regardless.
            app.App.RunUntil(() => !app.App.Press(typeof(HostNotificationView), "nextPage") || ++presses > 9, "the intro's last page", 10);

            // Four pages were advanced before the view stopped taking nextPage.
            Assert.Equal(4, presses);
            // The first intro reports two onboarding ids, joined with a comma.
            Assert.Equal("dashboard_first,dashboard_first_DOND", shown[0].FTUEId);
            Assert.StartsWith("Welcome!", shown[0].Message);
            var user = app.Resolve<IGrandUser>();
            Assert.True(user.IsFTUEComplete("dashboardFirst") && user.IsFTUEComplete("newUserTokensReward"));
            // Finishing the intro asks for the dond_slots game to be activated.
            Assert.True(app.App.RunUntil(() => app.Resolve<IGameActivationModel>().GameId == "dond_slots", "the intro's game asked for", 5));
        }

        [Fact]
        public void The_second_dashboard_intro_stills_the_tilting_camera_and_plays_the_halls_reveal_once_its_text_closes_itself()
        {
            using var app = AppHarness.Boot();
            var started = false;
            app.Resolve<SignalBus>().Subscribe<StartupCompletesSignal>(() => started = true);
            // The boot's own dashboard entry takes its first-visit branch before the step is complete,
            // as in the session that completed it; the reload then enters the dashboard again.
            Assert.True(app.App.RunUntil(() => started, "the dashboard's checks", 10));
            app.Resolve<IGrandUser>().CompleteFTUE("dashboardFirst");
            var shown = HostOnAfterReload(app);

            Assert.Equal("dashboardSecond", shown[0].FTUEId);
            // While the second intro shows, the accelerometer camera rotation is turned off.
            Assert.False(UnityEngine.Object.FindObjectOfType<AcelerometerCameraRotation>().enabled);
            Assert.True(app.App.Press(typeof(HostNotificationView), "nextPage"));
            // Searches inactive children too, since the reveal's director can sit on an inactive
            // object until it is played.
            var reveal = UnityEngine.Object.FindObjectOfType<RALTERO.Modules.HostNotifications.FTUESublobbiesTutorialController>().GetComponentInChildren<UnityEngine.Playables.PlayableDirector>(true);
            Assert.True(app.App.RunUntil(() => reveal.state == UnityEngine.Playables.PlayState.Playing, "the halls' reveal", 10));
        }

        [Fact]
        public void While_the_host_shows_a_note_another_is_dropped_without_its_callback_and_an_unknown_key_calls_back_at_once()
        {
            using var app = AppHarness.Boot();
            // The host's intro is still on screen when the notes below are requested, so the host
            // is busy.
            HostOnAfterReload(app);
            var host = app.Resolve<IHostNotificationsService>();
            var calls = new List<string>();

            host.ShowNotification("default", HostNotificationType.HostTap, null, () => calls.Add("default"));
            host.ShowNotification("no_such_key", HostNotificationType.HostTap, null, () => calls.Add("unknown"));

            // Only the unknown key's callback has run. The default note was dropped while the host
            // was busy, and its callback never fired.
            Assert.Equal(new[] { "unknown" }, calls);
        }

        [Fact]
        public void A_note_asked_for_again_while_it_shows_frees_the_host_when_it_closes()
        {
            using var app = AppHarness.Boot();
            var user = app.Resolve<IGrandUser>();
            // Completing all three steps means the reload shows no intro, so the host is free for
            // the notes below.
            foreach (var ftue in new[] { "newUserTokensReward", "dashboardFirst", "dashboardSecond" })
            {
                user.CompleteFTUE(ftue);
            }
            var shown = new List<HostShownSignal>();
            app.Resolve<SignalBus>().Subscribe<HostShownSignal>(shown.Add);
            app.App.Server.Settings.FeatureConfig["hostNotifications.isEnabled"] = true;
            Reload(app);
            var host = app.Resolve<IHostNotificationsService>();
            var closed = 0;

            host.ShowNotification("default", HostNotificationType.HostTap, null, () => closed++);
            // A second request for the same note while it shows does not show it again. Only one
            // HostShownSignal is waited for.
            host.ShowNotification("default", HostNotificationType.HostTap, null, () => closed++);
            Assert.True(app.App.RunUntil(() => shown.Count == 1, "the note", 10));
            Assert.True(app.App.Press(typeof(HostNotificationView), "nextPage"));
            // Closing the note runs the first request's callback.
            Assert.True(app.App.RunUntil(() => closed == 1, "the note closed", 10));
            // A fresh request after closing shows again, which proves the host was freed.
            host.ShowNotification("default", HostNotificationType.HostTap);

            Assert.True(app.App.RunUntil(() => shown.Count == 2, "the next note", 10));
        }

        [Fact]
        public void Terms_unchanged_are_not_asked_again_and_terms_the_server_changes_are_asked_at_the_next_login()
        {
            using var app = AppHarness.Boot();
            var asked = 0;
            app.Resolve<SignalBus>().Subscribe<ToSPopupOpenedSignal>(() => asked++);
            var server = app.App.Server;
            var user = app.Resolve<IUserModel>().User.Id;

            Reload(app);
            // With unchanged terms the reload opens no ToS popup within a second, and this check
            // expects RunUntil to time out.
            Assert.False(app.App.RunUntil(() => asked > 0, "no terms popup", 1));
            // Raising the ToS version on the server makes the user's status required.
            server.Settings.LegalDocuments.First(d => d.Type == "ToS").Version = "2";
            Assert.Equal("required", server.LegalStatus(user, "ToS"));
            // Logging out makes the next login check legal status, where the changed terms are
            // asked for.
            app.Resolve<IUserService>().Logout(false, null, null, null);

            // The new terms count as accepted once the server reports optin and the app is back on
            // the dashboard. By then the popup has opened exactly once.
            Assert.True(app.App.RunUntil(() => server.LegalStatus(user, "ToS") == "optin" && app.App.State == "DASHBOARD", "the new terms accepted", 30));
            Assert.Equal(1, asked);
        }
    }
}
