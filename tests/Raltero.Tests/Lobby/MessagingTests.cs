using System.Collections.Generic;
using Frame.Authentication;
using Frame.Orchestration;
using Newtonsoft.Json.Linq;
using Raltero.Modules.Messaging;
using Raltero.Modules.RefreshAppService;
using Raltero.Tests.App;
using Xunit;

namespace Raltero.Tests.Lobby
{
    public class MessagingTests
    {
        [Fact]
        public void An_in_app_event_from_the_lobby_reaches_swrve_and_one_limited_to_a_trigger_is_held_back_the_second_time()
        {
            var keys = new { featureEnabledConfigKey = "swrve.isEnabled", inappMessagesEnabledKey = "swrve.iam", swrveConfigurationKey = "swrve.config" };
            using var app = AppHarness.Boot(editSettings: settings =>
            {
                var common = (JArray)settings["installers"]["Frame.Networking.SeamMonoInstaller"]["commonFeatureConfigs"];
                foreach (var key in new[] { keys.featureEnabledConfigKey, keys.inappMessagesEnabledKey, keys.swrveConfigurationKey }) common.Add(key);
                settings["installers"]["Raltero.Modules.Messaging.MessagingServiceInstaller"] = JObject.FromObject(keys);
            });
            app.App.Server.Settings.FeatureConfig[keys.featureEnabledConfigKey] = true;
            app.App.Server.Settings.FeatureConfig[keys.inappMessagesEnabledKey] = true;
            app.App.Server.Settings.FeatureConfig[keys.swrveConfigurationKey] = "{\"swrveAppID\": 1234, \"swrveAppKey\": \"key\"}";
            // The reload fetches the feature configs again and sets the messaging session up.
            var states = new List<string>();
            app.Resolve<AppOrchestrator>().OnTransitioned(t => states.Add(t.Destination));
            app.Resolve<IRefreshAppService>().ForceRestart();
            Assert.True(app.App.RunUntil(() => states.Contains("RESTART") && app.App.State == "DASHBOARD", "the reload", 30));
            Assert.Equal(app.Resolve<IUserModel>().User.Id, SwrveComponent.Instance.SDK?.UserId);

            var messaging = app.Resolve<IMessagingService>();
            var results = new List<InAppCompleteStatus>();
            for (var i = 0; i < 2; i++)
            {
                messaging.TriggerInappEvent("lobby_visit", null, false, TriggerEventExecution.TriggerXTimes, 1, results.Add);
                Assert.True(app.App.RunUntil(() => results.Count == i + 1, "the in-app event", 10));
            }

            // No campaign is live: the first is sent to Swrve and shows nothing, the second is over its limit.
            Assert.Equal(new[] { InAppCompleteStatus.ProhibitedLocation, InAppCompleteStatus.EventExecutionProhibited }, results);
            Assert.Single(SwrveComponent.Instance.SDK.QueuedEvents, e => e.Key == "lobby_visit");
        }
    }
}
