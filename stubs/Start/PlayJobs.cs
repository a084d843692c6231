// Stand-in for the user playing the app modules' jobs from the lobby (bonuses, gifts, shop, messaging, Millionaire Machine...).
using System;

namespace Start
{
    /// <summary>The modules' jobs, one part per area (PlayJobs.*.cs), played in this order from the lobby.</summary>
    internal static partial class PlayJobs
    {
        /// <summary>Plays each area's jobs; true when each step did what it should.</summary>
        public static bool Run(AppStart app, string argument)
        {
            var ok = true;
            foreach (var (area, play) in new (string, Func<AppStart, bool>)[] { ("bonus", Bonus), ("store", Store), ("lobby", Lobby) })
            {
                Console.WriteLine($"[play] jobs: {area}");
                ok &= play(app);
            }
            return ok;
        }
    }
}
