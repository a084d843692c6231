// Stand-in for the user playing the bonus area's jobs from the lobby.
using System;
using System.Collections.Generic;
using Frame.Authentication;
using Raltero.Modules.DailyBonus;
using Raltero.Modules.HourlyBonus;
using Raltero.Services.DeepLinks;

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

            // Daily bonus: its configuration, then the claim twice on the same day.
            var daily = app.Resolve<IDailyBonusService>();
            var configured = false;
            daily.GetDailyBonusConfig(() => configured = true, () => configured = true);
            ok &= app.RunUntil(() => configured, "daily bonus config", 10);
            Console.WriteLine($"[play] daily bonus multipliers: {string.Join(", ", daily.DailyBonusConfig?.DailyMultipliers ?? new List<double>())}");
            for (var claim = 1; claim <= 2; claim++)
            {
                var before = tokens();
                var done = false;
                daily.FetchDailyBonus(() => done = true, () => done = true);
                ok &= app.RunUntil(() => done, $"daily bonus claim {claim}", 10);
                Console.WriteLine($"[play] daily bonus claim {claim}: ready {daily.DailyBonus.Ready}, streak {daily.DailyBonus.Streak}, awarded {daily.DailyBonus.AwardedBonus}, tokens {before} -> {tokens()}");
                ok &= claim == 1 ? daily.DailyBonus.Ready && tokens() == before + daily.DailyBonus.AwardedBonus : !daily.DailyBonus.Ready && tokens() == before;
            }

            // A gift link (as a banner or push notification hands it over).
            {
                var before = tokens();
                var done = false;
                app.Resolve<IDeepLinkService>().ExecuteDeepLink(new Dictionary<string, string> { ["Type"] = "Redeem", ["Value"] = "welcome_tokens" },
                    () => done = true, DeepLinkSource.PushNotification);
                ok &= app.RunUntil(() => done, "gift redeemed", 10);
                Console.WriteLine($"[play] gift welcome_tokens: tokens {before} -> {tokens()}");
                ok &= tokens() > before;
            }
            return ok;
        }
    }
}
