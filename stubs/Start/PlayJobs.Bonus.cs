// Stand-in for the user playing the bonus area's jobs from the lobby.
using System;
using System.Collections.Generic;
using Frame.Authentication;
using Frame.Balance;
using Raltero.Modules.DailyBonus;
using Raltero.Modules.FreeMedallions;
using Raltero.Modules.GrandUsers;
using Raltero.Modules.HourlyBonus;
using Raltero.Modules.MillionaireMachine;
using Raltero.Services.DeepLinks;
using Zenject;
using Object = UnityEngine.Object;

namespace Start
{
    internal static partial class PlayJobs
    {
        private static bool Bonus(AppStart app)
        {
            var userId = app.Resolve<IUserModel>().User.Id;
            Func<long> tokens = () => app.Server.GetBalance(userId, "token");
            var ok = true;

            // Hourly bonus: collect, then collect again before the next time.
            var hourly = app.Resolve<IHourlyBonusService>();
            var hourlyModel = app.Resolve<IHourlyBonusDataModel>();
            for (var claim = 1; claim <= 2; claim++)
            {
                var before = tokens();
                var done = false;
                hourly.ClaimBonus(() => done = true, () => done = true);
                ok &= app.RunUntil(() => done, $"hourly bonus claim {claim}", 10);
                Console.WriteLine($"[play] hourly bonus claim {claim}: ready {hourlyModel.Ready}, awarded {hourlyModel.AwardedBonus}, tokens {before} -> {tokens()}, next {hourlyModel.NextBonusTime:u}");
                ok &= claim == 1 ? hourlyModel.Ready && tokens() == before + hourlyModel.AwardedBonus : !hourlyModel.Ready && tokens() == before;
            }

            // Daily bonus: the dashboard's task shows its popup (for a player past its first-time intro), which spins,
            // pays and closes; a claim again the same day is refused.
            var daily = app.Resolve<IDailyBonusService>();
            {
                app.Resolve<IGrandUser>().CompleteFTUE("dailyBonus");
                var before = tokens();
                var hudBefore = app.Resolve<IBalanceModel>().GetBalance("token");
                var done = false;
                var task = app.Resolve<DiContainer>().Instantiate<ShowDailyBonusTask>();
                task.Completed += _ => done = true;
                task.Execute();
                ok &= app.RunUntil(() => Object.FindObjectOfType<DailyBonusView>() != null, "the daily bonus popup", 10);
                ok &= app.RunUntil(() => done && Object.FindObjectOfType<DailyBonusView>() == null, "the daily bonus paid and closed", 20);
                var hud = app.Resolve<IBalanceModel>().GetBalance("token");
                Console.WriteLine($"[play] daily bonus popup: multipliers {string.Join(", ", daily.DailyBonusConfig?.DailyMultipliers ?? new List<double>())}, streak {daily.DailyBonus.Streak}, awarded {daily.DailyBonus.AwardedBonus}, tokens {before} -> {tokens()}, HUD {hudBefore} -> {hud}");
                ok &= tokens() == before + daily.DailyBonus.AwardedBonus && hud == hudBefore + daily.DailyBonus.AwardedBonus;

                before = tokens();
                done = false;
                daily.FetchDailyBonus(() => done = true, () => done = true);
                ok &= app.RunUntil(() => done, "daily bonus claim again", 10);
                Console.WriteLine($"[play] daily bonus claim again: ready {daily.DailyBonus.Ready}, tokens {before} -> {tokens()}");
                ok &= !daily.DailyBonus.Ready && tokens() == before;
            }

            // A gift link (as a banner or push notification hands it over).
            {
                var before = tokens();
                var done = false;
                app.Resolve<IDeepLinkService>().ExecuteDeepLink(new Dictionary<string, string> { ["Type"] = "Redeem", ["Value"] = "lobby_tokens" },
                    () => done = true, DeepLinkSource.PushNotification);
                ok &= app.RunUntil(() => done, "gift redeemed", 10);
                Console.WriteLine($"[play] gift lobby_tokens: tokens {before} -> {tokens()}");
                ok &= tokens() > before;
            }

            // The Millionaire Machine, opened by its lobby link.
            var mm = app.Resolve<IMillionaireMachineService>();
            app.Resolve<IDeepLinkService>().ExecuteDeepLink(new Dictionary<string, string> { ["Type"] = "OpenMillionaireMachine" }, null, DeepLinkSource.AppInternal);
            ok &= app.RunUntil(() => app.State == "MILLIONAIRE_MACHINE", "MILLIONAIRE_MACHINE", 30);
            Console.WriteLine($"[play] Millionaire Machine: state {app.State}, active {mm.IsActive}, jackpot {mm.JackpotName} {mm.JackpotValue} (enabled {mm.JackpotIsEnabled}), medallions {mm.NumberOfTriesLeft}");

            // A free medallion.
            {
                var medallions = app.Server.GetBalance(userId, "medallion");
                var done = false;
                long gotTokens = 0, gotMedallions = 0;
                app.Resolve<IFreeMedallionsService>().ConsumeMedallion("stars_and_sevens", (t, m) => { gotTokens = t; gotMedallions = m; done = true; }, () => done = true);
                ok &= app.RunUntil(() => done, "free medallion", 10);
                Console.WriteLine($"[play] free medallion: got {gotMedallions} medallion(s), {gotTokens} tokens; medallions {medallions} -> {app.Server.GetBalance(userId, "medallion")}");
                ok &= gotMedallions == 1 && app.Server.GetBalance(userId, "medallion") == medallions + 1;
            }

            // A medallion drop: the machine's drop button once the machine is up, then the reward paid.
            var machine = Object.FindObjectOfType<WinomaticMiniGame>();
            if (machine == null)
            {
                Console.WriteLine("[play] no Millionaire Machine screen shown: no drop");
                ok = false;
            }
            else
            {
                ok &= app.RunUntil(() => !machine.starting, "the machine ready for a drop", 20);
                var before = tokens();
                var medallions = app.Server.GetBalance(userId, "medallion");
                // The drop button is a collider button: Unity sends it the mouse down and up.
                machine.dropButton.SendMessage("OnMouseDown");
                machine.dropButton.SendMessage("OnMouseUp");
                ok &= app.RunUntil(() => tokens() > before, "the drop paid", 30);
                Console.WriteLine($"[play] medallion drop: medallions {medallions} -> {app.Server.GetBalance(userId, "medallion")}, tokens {before} -> {tokens()}");
            }

            // Back to the lobby by the top bar's lobby button.
            Object.FindObjectOfType<Raltero.Modules.TopBar.TopBarLobbyButton>().OnBackButtonPressed();
            ok &= app.RunUntil(() => app.State == "DASHBOARD", "back at DASHBOARD", 30);
            return ok;
        }
    }
}
