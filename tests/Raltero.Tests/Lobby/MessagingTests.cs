using System.Collections.Generic;
using System.Linq;
using Frame.Authentication;
using Frame.Orchestration;
using Raltero.Modules.GrandUsers;
using Raltero.Modules.Messaging;
using Raltero.Modules.Messaging.Announcements;
using Raltero.Modules.RefreshAppService;
using Raltero.Tests.App;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

namespace Raltero.Tests.Lobby
{
    public class MessagingTests
    {
        /// <summary>Swrve turned on at the server; the reload fetches the feature configs again and sets the messaging session up.</summary>
        static AppHarness BootWithSwrve(bool announcements)
        {
            var app = AppHarness.Boot();
            app.App.Server.Settings.FeatureConfig["swrve.isEnabled"] = true;
            app.App.Server.Settings.FeatureConfig["announcements.isEnabled"] = announcements;
            if (announcements)
            {
                // A returning player: the dashboard's host intros are behind them and no daily bonus is due (announcements come after those).
                app.Resolve<IGrandUser>().CompleteFTUE("dashboardFirst");
                app.Resolve<IGrandUser>().CompleteFTUE("dashboardSecond");
                app.App.Server.Settings.FeatureConfig["dailyBonus.isEnabled"] = false;
            }
            var states = new List<string>();
            app.Resolve<AppOrchestrator>().OnTransitioned(t => states.Add(t.Destination));
            app.Resolve<IRefreshAppService>().ForceRestart();
            Assert.True(app.App.RunUntil(() => states.Contains("RESTART") && app.App.State == "DASHBOARD", "the reload", 30));
            return app;
        }

        [Fact]
        public void An_in_app_event_from_the_lobby_reaches_swrve_and_one_limited_to_a_trigger_is_held_back_the_second_time()
        {
            using var app = BootWithSwrve(false);
            Assert.Equal(app.Resolve<IUserModel>().User.Id, SwrveComponent.Instance.SDK?.UserId);

            var messaging = app.Resolve<IMessagingService>();
            var results = new List<InAppCompleteStatus>();
            for (var i = 0; i < 2; i++)
            {
                messaging.TriggerInappEvent("lobby_visit", null, false, TriggerEventExecution.TriggerXTimes, 1, results.Add);
                Assert.True(app.App.RunUntil(() => results.Count == i + 1, "the in-app event", 10));
            }

            // No campaign triggers on it: the first is sent to Swrve and shows nothing, the second is over its limit.
            Assert.Equal(new[] { InAppCompleteStatus.ProhibitedLocation, InAppCompleteStatus.EventExecutionProhibited }, results);
            Assert.Single(SwrveComponent.Instance.SDK.QueuedEvents, e => e.Key == "lobby_visit");
        }

        [Fact]
        public void The_dashboard_shows_swrves_announcements_by_priority_once_a_session_and_the_play_buttons_deep_link_opens_the_hall()
        {
            using var app = BootWithSwrve(true);
            Assert.True(app.App.RunUntil(() => Object.FindObjectOfType<AnnouncementCarousel>() != null, "the announcements", 10));
            var carousel = Object.FindObjectOfType<AnnouncementCarousel>();
            // Campaign 102 (priority 1) comes before 101 (priority 2) although Swrve lists it second; each shown is reported to Swrve.
            var shown = SwrveComponent.Instance.SDK.ShownFormats;
            Assert.Equal(102, shown.Single().Message.Campaign.Id);

            carousel.ShowNext();
            Assert.True(app.App.RunUntil(() => shown.Count == 2, "the next announcement", 5));
            Assert.Equal(101, shown[1].Message.Campaign.Id);
            carousel.transform.Find("Main/Button").GetComponent<Button>().onClick.Invoke();
            Assert.True(app.App.RunUntil(() => app.App.State == "SUBLOBBY" && Object.FindObjectOfType<AnnouncementCarousel>() == null, "the hall", 20));

            // Back at the dashboard in the same session: no carousel again.
            app.Resolve<IOrchestrator>().Fire("LOAD_DASHBOARD_INTERNAL", string.Empty, string.Empty);
            Assert.False(app.App.RunUntil(() => Object.FindObjectOfType<AnnouncementCarousel>() != null, "no second carousel", 12));
            Assert.Equal("DASHBOARD", app.App.State);
        }
    }
}
