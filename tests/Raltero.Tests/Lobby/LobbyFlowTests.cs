/*
 * Covers lobby flows that cross services on a booted app: the forced upgrade check, the feedback
 * form link, local notification storage, deep links, logout from settings, and the forced restart.
 * Server-side values are set on the harness's stub server, then the common feature config is
 * fetched, so that services read them from the feature config. Orchestrator transitions are
 * recorded as they happen, so the order of app states can be asserted.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Frame.AudioManager;
using Frame.Authentication;
using Frame.Device;
using Frame.FeatureConfig;
using Frame.Orchestration;
using Frame.ScreenManagement;
using Frame.Utils;
using Raltero.Modules.Analytics;
using Raltero.Modules.ForceUpgrade;
using Raltero.Modules.Messaging.LocalNotifications;
using Raltero.Modules.RefreshAppService;
using Raltero.Modules.Settings;
using Raltero.Modules.Sublobby;
using Raltero.Services.DeepLinks;
using Raltero.Tests.App;
using UnityEngine;
using Xunit;
using Zenject;
using Object = UnityEngine.Object;

namespace Raltero.Tests.Lobby
{
    public class LobbyFlowTests
    {
        /// <summary>
        /// The feature-config key that switches local notifications on, used both to request the
        /// key and to set its value on the server.
        /// </summary>
        const string NotificationsKey = "localNotifications.isEnabled";

        /// <summary>
        /// Fetches the common feature config and pumps the app until the success or error callback
        /// fires, failing on timeout or on any error.
        /// </summary>
        static void FetchCommonConfig(AppHarness app)
        {
            bool done = false;
            string error = null;
            app.Resolve<IFeatureConfigFetchService>().FetchCommonFeatureConfigValuesAsync(() => done = true, e => error = e);
            Assert.True(app.App.RunUntil(() => done || error != null, "common feature config", 10));
            Assert.Null(error);
        }

        /// <summary>
        /// Sets the server's minimum version, refetches the config so the task sees it, and runs a
        /// force-upgrade task built by the scene container. It returns whether the task completed
        /// within one second; false means the task is holding the app behind its popup.
        /// </summary>
        static bool RunForceUpgrade(AppHarness app, string minVersion)
        {
            app.App.Server.Settings.FeatureConfig["minVersion"] = minVersion;
            FetchCommonConfig(app);
            var aborted = new AbortRecorder();
            // The abort recorder goes in as an extra constructor argument, so the test can prove
            // the check never aborts its sequence.
            var task = app.App.Scene.Container.Instantiate<ForceUpgradeTask>(new object[] { aborted });
            var completed = false;
            task.Completed += t => completed = true;
            task.Execute();
            // The wait's result is ignored, because a task that never completes is a valid outcome
            // and is returned to the caller.
            app.App.RunUntil(() => completed, "the force-upgrade check", 1);
            Assert.False(aborted.Aborted);
            return completed;
        }

        /// <summary>
        /// Returns the one active popup, or null when none is shown; SingleOrDefault throws if two
        /// are active at once.
        /// </summary>
        static MultiusePopUpView ShownPopup() => Object.FindObjectsOfType<MultiusePopUpView>().SingleOrDefault(p => p.gameObject.activeInHierarchy);

        [Fact]
        public void The_force_upgrade_check_passes_an_app_at_the_servers_minimum_version()
        {
            using var app = AppHarness.Boot();
            // The app's own version equals the minimum, so the check completes and shows no popup.
            Assert.True(RunForceUpgrade(app, Application.version));
            Assert.Null(ShownPopup());
        }

        [Fact]
        public void The_force_upgrade_check_holds_an_app_older_than_the_servers_minimum_version_behind_its_popup()
        {
            using var app = AppHarness.Boot();
            // A minimum of 99.0.0 is above the app's version, so the task stays incomplete and a
            // popup is shown.
            Assert.False(RunForceUpgrade(app, "99.0.0"));
            Assert.NotNull(ShownPopup());
        }

        [Fact]
        public void The_feedback_form_opens_with_the_device_and_the_seam_user()
        {
            using var app = AppHarness.Boot();
            // Cleared first so that Single sees only the URL opened by this call.
            Application.OpenedURLs.Clear();

            app.Resolve<IWufooHelper>().OpenFeedbackUrl();

            var url = Assert.Single(Application.OpenedURLs);
            var seamUser = app.Resolve<INativeInterface>().SEAMUserId;
            Assert.False(string.IsNullOrEmpty(seamUser));
            // The trailing ampersand makes the check match the whole user id and not just a prefix
            // of it.
            Assert.Contains("field44=" + seamUser + "&", url);
            Assert.Contains("field47=" + Application.version, url);
        }

        [Fact]
        public void A_local_notification_is_stored_once_per_message_when_the_feature_is_on()
        {
            // Adds the notifications key to the installer's list of common feature configs, so the
            // fetch asks the server for it at all.
            using var app = AppHarness.Boot(editSettings: settings =>
                ((Newtonsoft.Json.Linq.JArray)settings["installers"]["Frame.Networking.SeamMonoInstaller"]["commonFeatureConfigs"]).Add(NotificationsKey));
            app.App.Server.Settings.FeatureConfig[NotificationsKey] = true;
            FetchCommonConfig(app);
            var folder = Path.Combine(Application.persistentDataPath, "Notifications");
            // Any files left by earlier runs are deleted, so the single-file check counts only
            // this test's notifications.
            if (Directory.Exists(folder)) Directory.Delete(folder, true);
            var notifications = app.Resolve<ILocalNotificationService>();
            Assert.True(notifications.IsActive);

            var first = new LocalNotificationData("Free chips", "Your chips are ready", DateTime.UtcNow.AddHours(1), notifications.HourlyBonusChannel);
            notifications.SubmitNotification(first);
            var second = new LocalNotificationData("Free chips", "Your chips are ready", DateTime.UtcNow.AddHours(2), notifications.HourlyBonusChannel);
            // The second notification has the same title and body but a later fire time, and it
            // replaces the first on disk.
            notifications.SubmitNotification(second);

            var stored = Assert.Single(Directory.GetFiles(folder, "*.ln"));
            // The stored file is parsed back with the data's string constructor, to prove what was
            // persisted.
            var read = new LocalNotificationData(File.ReadAllText(stored));
            Assert.Equal(second.ID, read.ID);
            Assert.Equal("hourly", read.Channel);
            Assert.Equal(second.UtcFireTime, read.UtcFireTime);
        }

        [Fact]
        public void A_deep_link_names_its_type_in_any_case_and_opens_the_sublobby_it_names()
        {
            using var app = AppHarness.Boot();
            var links = app.Resolve<IDeepLinkService>();

            // An unknown type is dropped, so no link is left pending.
            links.StoreDeepLink(new Dictionary<string, string> { ["Type"] = "NoSuchType", ["Value"] = "x" }, DeepLinkSource.PushNotification, "push", 1);
            Assert.False(links.AreLinksPending);
            // A type written in lower case is still recognised.
            links.StoreDeepLink(new Dictionary<string, string> { ["Type"] = "opensublobby", ["Value"] = "slots" }, DeepLinkSource.PushNotification, "push", 1);
            Assert.True(links.AreLinksPending);
            links.ExecutePendingLink(null);

            Assert.False(links.AreLinksPending);
            Assert.True(app.App.RunUntil(() => app.App.State == "SUBLOBBY", "the linked sublobby", 20));
            Assert.Equal("slots", app.Resolve<ISublobbyActivationModel>().SublobbyId);
        }

        [Fact]
        public void The_settings_panel_from_the_top_bar_mutes_the_music_and_its_logout_goes_back_to_the_login_screen_and_the_guest_logs_in_again()
        {
            using var app = AppHarness.Boot();
            var states = new List<string>();
            // Records every destination state, so the exact logout path can be compared below.
            app.Resolve<AppOrchestrator>().OnTransitioned(t => states.Add(t.Destination));
            var session = app.Resolve<IAuthenticationService>().CurrentSession.SessionToken;
            var opened = new List<SettingsScreenOpenSignal>();
            app.Resolve<SignalBus>().Subscribe<SettingsScreenOpenSignal>(opened.Add);

            // Opens settings through the top bar's button proxy, which the signal's trigger below
            // records as top_bar.
            Object.FindObjectsOfType<OpenPopupProxy>().Single(p => p.name == "SettingsButton").OpenPopup();
            Assert.True(app.App.RunUntil(() => Object.FindObjectOfType<SettingsPanelView>() != null, "the settings panel", 10));
            Assert.Equal("top_bar", opened.Single().Trigger);
            var panel = Object.FindObjectOfType<SettingsPanelView>();
            panel.OnMusicToggled(false);
            // Muting music must leave the FX group unmuted.
            Assert.True(app.Resolve<IAudioManagerService>().IsGroupMuted("Music"));
            Assert.False(app.Resolve<IAudioManagerService>().IsGroupMuted("FX"));
            panel.Logout();
            // Press is retried each frame until the confirmation popup exists and its positive
            // button can be pressed.
            Assert.True(app.App.RunUntil(() => app.App.Press(typeof(MultiusePopUpView), "buttonPositive"), "the logout's OK", 10));

            Assert.True(app.App.RunUntil(() => states.Contains("LOGOUT") && app.App.State == "DASHBOARD", "logout and the dashboard again", 30));
            // A guest goes through logout and straight back to the dashboard, and no login screen
            // state appears between.
            Assert.Equal(new[] { "LOGOUT", "LOADING_DASHBOARD", "DASHBOARD" }, states);
            // A new session token shows the guest logged in again, rather than the old session
            // being kept.
            Assert.NotEqual(session, app.Resolve<IAuthenticationService>().CurrentSession.SessionToken);
        }

        [Fact]
        public void A_reload_from_the_dashboard_restarts_and_comes_back_to_the_dashboard()
        {
            using var app = AppHarness.Boot();
            var states = new List<string>();
            app.Resolve<AppOrchestrator>().OnTransitioned(t => states.Add(t.Destination));

            app.Resolve<IRefreshAppService>().ForceRestart();

            Assert.True(app.App.RunUntil(() => states.Contains("RESTART") && app.App.State == "DASHBOARD", "restart and the dashboard again", 30));
            // A forced restart passes through RESTART only and never logs the user out.
            Assert.DoesNotContain("LOGOUT", states);
        }

        /// <summary>
        /// Records whether the force-upgrade task called Abort on its parent.
        /// </summary>
        sealed class AbortRecorder : IAbortable
        {
            public bool Aborted;
            public void Abort() => Aborted = true;
        }
    }
}
