// Stand-in for the Unity player's command line: boots the app scene (AppStart) and prints the server stand-in's call log.
using System;
using System.Linq;

namespace Start
{
    /// <summary>
    /// Usage: Start [STATE] [--play]. Runs frames until the app's state machine is in STATE (default
    /// DASHBOARD): exit code 0 when reached, 1 when the time limit passes first. --play also plays the
    /// user's part (accepts the terms popup, presses the guest login button).
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            using var app = AppStart.Boot(args.FirstOrDefault(a => !a.StartsWith("--")) ?? "DASHBOARD", args.Contains("--play"));
            Console.WriteLine($"[start] server call log ({app.Server.Log.Count} calls):");
            foreach (var line in app.Server.Log)
            {
                Console.WriteLine("[server] " + line);
            }
            return app.Reached ? 0 : 1;
        }
    }
}
