// Stand-in for the user playing the lobby area's jobs from the lobby.
using System;
using System.Collections.Generic;
using System.Linq;
using Frame.Authentication;
using Frame.Balance;
using Frame.Orchestration;
using Frame.Progressions;
using Raltero.Modules.Games;
using Raltero.Modules.Hud;
using Raltero.Modules.Progressions;
using Raltero.Modules.RefreshAppService;
using Raltero.Modules.Settings;
using Raltero.Modules.Sublobby;
using Raltero.Services.DeepLinks;
using Raltero.WelveTro;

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

            // A sublobby hall and its machine list, then back as the top bar's lobby button does.
            var sublobby = app.Resolve<ISublobbyActivationModel>();
            bool OpenHall(string how)
            {
                var opened = app.RunUntil(() => app.State == GrandState.SUBLOBBY && sublobby.Machines != null, $"the {how} hall", 20);
                Console.WriteLine($"[play] {how}: {(opened ? "opened" : "NOT opened")} hall {sublobby.SublobbyId}, machines {string.Join(", ", sublobby.Machines?.Select(m => $"{m.Product.GameId} (level {m.UnlockLevel}, {(m.Owned ? "owned" : "locked")})") ?? new[] { "none" })}");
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

            // Logout (as the settings panel's OK does) back to the login screen, and the guest logs in again.
            var userBefore = UserId();
            states.Clear();
            app.Resolve<IUserService>().Logout(false, null, null, null);
            var back = app.RunUntil(() => states.Contains(GrandState.LOGOUT) && app.State == GrandState.DASHBOARD, "logout and login again", 30);
            Console.WriteLine($"[play] logout: states {string.Join(" > ", states)}; user {userBefore} -> {UserId()}");
            ok &= back;

            // Reload (RESTART).
            states.Clear();
            app.Resolve<IRefreshAppService>().ForceRestart();
            var restarted = app.RunUntil(() => states.Contains(GrandState.RESTART) && app.State == GrandState.DASHBOARD, "the reload", 30);
            Console.WriteLine($"[play] reload: states {string.Join(" > ", states)}; balance {balance.GetBalance()}");
            ok &= restarted;
            return ok;
        }
    }
}
