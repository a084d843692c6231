using System;
using System.Collections.Generic;
using System.IO;
using Frame.Device;
using Frame.Networking;
using Frame.FeatureConfig;
using Frame.Orchestration;
using Raltero.Modules.ForceUpgrade;
using Raltero.Modules.Messaging.LocalNotifications;
using Raltero.Modules.Settings;
using Raltero.Services.AppCommands;
using Raltero.Services.DeepLinks;
using UnityEngine;
using Xunit;
using Zenject;

namespace Raltero.Tests.Lobby
{
    public class LobbyFlowTests
    {
        const string NotificationsKey = "localNotifications.isEnabled";

        static void FetchCommonConfig(LobbyScene scene)
        {
            bool done = false;
            string error = null;
            scene.Resolve<IFeatureConfigFetchService>().FetchCommonFeatureConfigValuesAsync(() => done = true, e => error = e);
            scene.RunUntil(() => done || error != null, "common feature config");
            Assert.Null(error);
        }

        static bool RunForceUpgrade(LobbyScene scene, string minVersion)
        {
            scene.Server.Settings.FeatureConfig["minVersion"] = minVersion;
            FetchCommonConfig(scene);
            var aborted = new AbortRecorder();
            var task = scene.Container.Instantiate<ForceUpgradeTask>(new object[] { aborted });
            var completed = false;
            task.Completed += t => completed = true;
            task.Execute();
            Assert.False(aborted.Aborted);
            return completed;
        }

        [Fact]
        public void The_force_upgrade_check_passes_an_app_at_the_servers_minimum_version()
        {
            using var scene = new LobbyScene();
            Assert.True(RunForceUpgrade(scene, Application.version));
        }

        [Fact(Skip = "Waits on issue 3: the iris the command closes is made by a boot step that has not run")]
        public void The_force_upgrade_check_holds_an_app_older_than_the_servers_minimum_version()
        {
            using var scene = new LobbyScene();
            Assert.False(RunForceUpgrade(scene, "99.0.0"));
        }

        [Fact]
        public void The_feedback_form_opens_with_the_device_and_the_seam_user()
        {
            using var scene = new LobbyScene();
            scene.LoginAsGuest();
            Application.OpenedURLs.Clear();

            scene.Resolve<IWufooHelper>().OpenFeedbackUrl();

            var url = Assert.Single(Application.OpenedURLs);
            Assert.Contains("field44=" + scene.Resolve<INativeInterface>().SEAMUserId + "&", url);
            Assert.False(string.IsNullOrEmpty(scene.Resolve<INativeInterface>().SEAMUserId));
            Assert.Contains("field47=" + Application.version, url);
        }

        [Fact]
        public void A_local_notification_is_stored_once_per_message_when_the_feature_is_on()
        {
            using var scene = new LobbyScene(
                LobbyScene.With<SeamMonoInstaller>(new { commonFeatureConfigs = new[] { NotificationsKey } }),
                LobbyScene.With<LocalNotificationInstaller>(new { IsActiveKey = NotificationsKey, DailyBonusChannel = "daily", HourlyBonusChannel = "hourly", WinnersRushChannel = "winners_rush" }));
            scene.Server.Settings.FeatureConfig[NotificationsKey] = true;
            FetchCommonConfig(scene);
            var folder = Path.Combine(Application.persistentDataPath, "Notifications");
            if (Directory.Exists(folder)) Directory.Delete(folder, true);
            var notifications = scene.Resolve<ILocalNotificationService>();
            Assert.True(notifications.IsActive);

            var first = new LocalNotificationData("Free chips", "Your chips are ready", DateTime.UtcNow.AddHours(1), notifications.HourlyBonusChannel);
            notifications.SubmitNotification(first);
            var second = new LocalNotificationData("Free chips", "Your chips are ready", DateTime.UtcNow.AddHours(2), notifications.HourlyBonusChannel);
            notifications.SubmitNotification(second);

            var stored = Assert.Single(Directory.GetFiles(folder, "*.ln"));
            var read = new LocalNotificationData(File.ReadAllText(stored));
            Assert.Equal(second.ID, read.ID);
            Assert.Equal("hourly", read.Channel);
            Assert.Equal(second.UtcFireTime, read.UtcFireTime);
        }

        [Fact(Skip = "Waits on issue 3: the popup's asset list is filled by a boot step that has not run")]
        public void A_deep_link_names_its_type_in_any_case_and_routes_to_its_command_signal()
        {
            using var scene = new LobbyScene();
            var bus = scene.Resolve<SignalBus>();
            var opened = new List<string>();
            bus.Subscribe<OpenSubLobbySignal>(s => opened.Add(s.sublobby));
            var links = new DeepLinkService();
            links.Init(bus, scene.Resolve<IOrchestrator>(), null);

            links.StoreDeepLink(new Dictionary<string, string> { ["Type"] = "NoSuchType", ["Value"] = "x" }, DeepLinkSource.PushNotification, "push", 1);
            Assert.False(links.AreLinksPending);
            links.StoreDeepLink(new Dictionary<string, string> { ["Type"] = "opensublobby", ["Value"] = "slots" }, DeepLinkSource.PushNotification, "push", 1);
            Assert.True(links.AreLinksPending);
            links.ExecutePendingLink(null);

            Assert.Equal(new[] { "slots" }, opened);
            Assert.False(links.AreLinksPending);
        }

        sealed class AbortRecorder : IAbortable
        {
            public bool Aborted;
            public void Abort() => Aborted = true;
        }
    }
}
