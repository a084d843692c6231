// Stand-in for the user playing the lobby area's jobs from the lobby.
using System;
using System.Collections.Generic;
using System.Linq;
using Frame.Analytics;
using Frame.Authentication;
using Frame.Balance;
using Frame.Orchestration;
using Frame.Progressions;
using Frame.ScreenManagement;
using Frame.AudioManager;
using Frame.Utils;
using Raltero.Modules.Analytics;
using Raltero.Modules.Games;
using Raltero.Modules.GrandUsers;
using Raltero.Modules.HostNotifications;
using Raltero.Modules.Hud;
using Raltero.Modules.Messaging;
using Raltero.Modules.Messaging.Announcements;
using Raltero.Modules.Progressions;
using Raltero.Modules.RefreshAppService;
using Raltero.Modules.Settings;
using Raltero.Modules.Sublobby;
using Raltero.Services.DeepLinks;
using Raltero.WelveTro;
using Zenject;

namespace Start
{
    internal static partial class PlayJobs
    {
        private static bool Lobby(AppStart app)
        {
            var ok = true;
            var states = new List<string>();
            app.Resolve<AppOrchestrator>().OnTransitioned(t => states.Add(t.Destination));
            var balance = app.Resolve<IBalanceModel>();
            string UserId() => app.Resolve<IUserModel>().User.Id;

            // The lobby: games list, the HUD's balance, the top bar.
            var games = app.Resolve<GameConfigurationHelper>().MachineConfigs;
            Console.WriteLine($"[play] lobby games: {string.Join(", ", games?.Select(g => $"{g.GameId} ({g.Sublobby})") ?? new[] { "none" })}");
            Console.WriteLine($"[play] HUD balance {balance.GetBalance()} tokens (server {app.Server.GetBalance(UserId(), balance.DefaultBalanceId)}), HUD visible {app.Resolve<IHudModel>().IsVisible}");
            ok &= games != null && games.Count > 0;

            // A sublobby hall and its machine cards, then back as the top bar's lobby button does.
            bool OpenHall(string how)
            {
                var opened = PlayHall.Shown(app, out var line);
                Console.WriteLine($"[play] {how}: {(opened ? "opened" : "NOT opened")} {line}");
                if (!opened) return false;
                app.Resolve<IOrchestrator>().Fire(GrandTrigger.LOAD_DASHBOARD_INTERNAL, string.Empty, string.Empty);
                return app.RunUntil(() => app.State == GrandState.DASHBOARD, "the dashboard again", 20);
            }
            app.Resolve<ISublobbyActivationService>().LoadSublobby("slots", "dashboard");
            ok &= OpenHall("sublobby");

            // A deep link (as a push notification carries it) naming the hall.
            try
            {
                app.Resolve<IDeepLinkService>().ExecuteDeepLink(new Dictionary<string, string> { ["Type"] = "OpenSubLobby", ["Value"] = "slots" },
                    null, DeepLinkSource.PushNotification, "play", 0);
            }
            catch (Exception e)
            {
                // The player logs what a handler threw and goes on.
                Console.WriteLine($"[play] deep link: a handler threw {e.GetType().Name}: {e.Message} at {e.StackTrace?.Split('\n').FirstOrDefault()?.Trim()}");
            }
            ok &= OpenHall("deep link");

            // XP: enough for a level-up, with the unlocked game it gives.
            var progressions = app.Resolve<IProgressionsModel>();
            var levelUps = new List<string>();
            progressions.ProgressionLevelUp += (id, rewards) => levelUps.Add($"{id} rewards {string.Join(", ", rewards.Select(r => r.RewardId))}");
            var before = progressions.GetProgression("global-fdp");
            app.Resolve<GrandProgressionsService>().ContributeProgression("global-fdp", 1200);
            ok &= app.RunUntil(() => progressions.GetProgression("global-fdp").Total == before.Total + 1200, "the xp", 10);
            Console.WriteLine($"[play] xp {before.Total} -> {progressions.GetProgression("global-fdp").Total}, level {before.Level} -> {progressions.GetProgression("global-fdp").Level}, level-ups: {string.Join("; ", levelUps)}");
            ok &= levelUps.Count == 1;

            // The feedback form.
            UnityEngine.Application.OpenedURLs.Clear();
            app.Resolve<IWufooHelper>().OpenFeedbackUrl();
            Console.WriteLine($"[play] feedback form: {UnityEngine.Application.OpenedURLs.FirstOrDefault()}");
            ok &= UnityEngine.Application.OpenedURLs.Count == 1;

            // Analytics events the server stand-in received.
            Console.WriteLine($"[play] analytics events at the server's postEvent: {app.Server.AnalyticsEvents.Count}");
            ok &= app.Server.AnalyticsEvents.Count > 0;

            // The server publishes new terms: after the logout (as the settings panel's OK does) back to the login screen the guest
            // logs in again and the terms are asked again (the play part accepts them).
            var termsShown = 0;
            app.Resolve<SignalBus>().Subscribe<ToSPopupOpenedSignal>(() => termsShown++);
            app.Server.Settings.LegalDocuments.First(d => d.Type == "ToS").Version = "2";
            var userBefore = UserId();
            states.Clear();
            // The settings panel, opened as the top bar's settings button opens it: the music switched off, then its logout and OK.
            UnityEngine.Object.FindObjectsOfType<OpenPopupProxy>().First(p => p.name == "SettingsButton").OpenPopup();
            ok &= app.RunUntil(() => UnityEngine.Object.FindObjectOfType<SettingsPanelView>() != null, "the settings panel", 10);
            var panel = UnityEngine.Object.FindObjectOfType<SettingsPanelView>();
            panel.OnMusicToggled(false);
            Console.WriteLine($"[play] settings panel: {panel.GetComponentInChildren<TMPro.TMP_Text>(true).text}; music muted {app.Resolve<IAudioManagerService>().IsGroupMuted("Music")}");
            ok &= app.Resolve<IAudioManagerService>().IsGroupMuted("Music");
            panel.Logout();
            ok &= app.RunUntil(() => app.Press(typeof(MultiusePopUpView), "buttonPositive"), "the logout's OK", 10);
            var back = app.RunUntil(() => states.Contains(GrandState.LOGOUT) && app.State == GrandState.DASHBOARD, "logout and login again", 30);
            Console.WriteLine($"[play] logout: states {string.Join(" > ", states)}; user {userBefore} -> {UserId()}");
            ok &= back;
            ok &= app.RunUntil(() => app.Server.LegalStatus(UserId(), "ToS") == "optin", "the new terms accepted", 10);
            Console.WriteLine($"[play] legal re-check: terms popup shown {termsShown} time(s), server status of terms v2: {app.Server.LegalStatus(UserId(), "ToS")}");
            ok &= termsShown == 1;

            // Reload (RESTART).
            states.Clear();
            app.Resolve<IRefreshAppService>().ForceRestart();
            var restarted = app.RunUntil(() => states.Contains(GrandState.RESTART) && app.State == GrandState.DASHBOARD, "the reload", 30);
            Console.WriteLine($"[play] reload: states {string.Join(" > ", states)}; balance {balance.GetBalance()}");
            ok &= restarted;

            // The server turns the host on; after a reload the host's first-dashboard intro pages through and takes the player to its game.
            var hostTexts = new List<string>();
            app.Resolve<SignalBus>().Subscribe<HostShownSignal>(s => hostTexts.Add(s.Message));
            app.Server.Settings.FeatureConfig["hostNotifications.isEnabled"] = true;
            states.Clear();
            app.Resolve<IRefreshAppService>().ForceRestart();
            ok &= app.RunUntil(() => hostTexts.Count == 1, "the host's intro after a reload", 30);
            Console.WriteLine($"[play] host intro: \"{hostTexts.FirstOrDefault()}\"");
            var presses = 0;
            app.RunUntil(() => !app.Press(typeof(HostNotificationView), "nextPage") || ++presses > 10, "the intro read to its end", 20);
            var user = app.Resolve<IGrandUser>();
            var toGame = app.RunUntil(() => app.Resolve<IGameActivationModel>().GameId == "dond_slots", "the intro's game asked for", 5);
            Console.WriteLine($"[play] host intro: {presses} page(s) read; FTUEs dashboardFirst {user.IsFTUEComplete("dashboardFirst")}, tokens reward {user.IsFTUEComplete("newUserTokensReward")}; game asked for: {app.Resolve<IGameActivationModel>().GameId}; states {string.Join(" > ", states)}");
            ok &= presses == 4 && user.IsFTUEComplete("dashboardFirst") && toGame;
            // The intro's game, once loaded, is left for the lobby.
            hostTexts.Clear();
            if (app.RunUntil(() => app.State == GrandState.GAME, "the intro's game", 15))
            {
                app.Resolve<IOrchestrator>().Fire(GrandTrigger.LOAD_DASHBOARD_INTERNAL, string.Empty, string.Empty);
            }
            ok &= app.RunUntil(() => app.State == GrandState.DASHBOARD, "the dashboard after the intro", 30);

            // The next visit, back from the game: the host's second dashboard intro, read to its end, reveals the halls.
            ok &= app.RunUntil(() => hostTexts.Count == 1, "the host's second intro", 30);
            ok &= app.Press(typeof(HostNotificationView), "nextPage");
            // On its last page the popup closes itself; the tutorial's reveal then plays. The director stand-in evaluates no
            // timeline and never stops, so the reveal is taken as ended once it plays.
            UnityEngine.Playables.PlayableDirector Reveal() => UnityEngine.Object.FindObjectOfType<RALTERO.Modules.HostNotifications.FTUESublobbiesTutorialController>()?.GetComponentInChildren<UnityEngine.Playables.PlayableDirector>(true);
            var revealing = app.RunUntil(() => Reveal()?.state == UnityEngine.Playables.PlayState.Playing, "the halls' reveal", 10);
            Console.WriteLine($"[play] host second intro: \"{hostTexts.FirstOrDefault()}\"; halls' reveal playing {revealing}");
            ok &= revealing;
            user.CompleteFTUE("dashboardSecond");

            // Swrve turned on: after a reload the announcements carousel shows Swrve's campaigns by priority; swiped to the next,
            // its Play button's deep link opens the hall.
            app.Server.Settings.FeatureConfig["swrve.isEnabled"] = true;
            app.Resolve<IRefreshAppService>().ForceRestart();
            ok &= app.RunUntil(() => UnityEngine.Object.FindObjectOfType<AnnouncementCarousel>() != null, "the announcements", 30);
            var carousel = UnityEngine.Object.FindObjectOfType<AnnouncementCarousel>();
            var shown = SwrveComponent.Instance.SDK.ShownFormats;
            carousel?.ShowNext();
            app.RunUntil(() => shown.Count > 1, "the next announcement", 5);
            var play = carousel?.transform.Find("Main/Button").GetComponent<UnityEngine.UI.Button>();
            play?.onClick.Invoke();
            var hall = app.RunUntil(() => app.State == GrandState.SUBLOBBY && UnityEngine.Object.FindObjectOfType<AnnouncementCarousel>() == null, "the announcement's hall", 20);
            Console.WriteLine($"[play] announcements: campaigns shown {string.Join(", ", shown.Select(f => f.Message.Campaign.Id))} of {app.Resolve<IAnnouncementService>().AnnouncementCount}; Play pressed: hall {(hall ? app.Resolve<ISublobbyActivationModel>().SublobbyId : "NOT opened")}");
            ok &= hall;
            return ok;
        }
    }
}
