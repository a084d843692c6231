// Stand-in for the Unity player's command line: boots the app scene (AppStart), plays what the options name, and prints the server stand-in's call log.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Start
{
    /// <summary>
    /// Usage: Start [STATE] [--play] [--slot GAME_ID]... [--videobingo] [--classicbingo] [--cards] [--jobs]. Runs frames until the app's state
    /// machine is in STATE (default DASHBOARD): exit code 0 when reached (and each play named passed), 1 otherwise.
    /// --play also plays the user's part (accepts the terms popup, presses the guest login button); after
    /// that, each play option plays its part from the lobby (stubs/Start/Play*.cs). Start --kit GAME_ID runs the game in
    /// the slots production kit's scene in place of the app (PlayKit).
    /// </summary>
    internal static class Program
    {
        /// <summary>Play options: name, whether it takes a value, and the play.</summary>
        private static readonly Dictionary<string, (bool takesValue, Func<AppStart, string, bool> play)> Plays = new()
        {
            ["--slot"] = (true, PlaySlot.Run),
            ["--videobingo"] = (false, PlayVideoBingo.Run),
            ["--jobs"] = (false, PlayJobs.Run),
            ["--classicbingo"] = (false, PlayClassicBingo.Run),
            ["--cards"] = (false, PlayCards.Run),
        };

        private static int Main(string[] args)
        {
            var kit = Array.IndexOf(args, "--kit");
            if (kit >= 0) return PlayKit.Run(args[kit + 1]) ? 0 : 1; // the kit's scene in place of the app's: no boot
            var target = args.FirstOrDefault(a => !a.StartsWith("--") && !IsOptionValue(args, a)) ?? "DASHBOARD";
            using var app = AppStart.Boot(target, args.Contains("--play"));
            var passed = app.Reached;
            for (var i = 0; i < args.Length && app.Reached; i++)
            {
                if (!Plays.TryGetValue(args[i], out var option)) continue;
                var value = option.takesValue && i + 1 < args.Length ? args[++i] : null;
                Console.WriteLine($"[play] {args[i - (option.takesValue ? 1 : 0)]} {value}".TrimEnd());
                var ok = option.play(app, value);
                Console.WriteLine($"[play] {(ok ? "done" : "FAILED")}: {args[i - (option.takesValue ? 1 : 0)]} {value}".TrimEnd());
                passed &= ok;
            }
            Console.WriteLine($"[start] server call log ({app.Server.Log.Count} calls):");
            foreach (var line in app.Server.Log)
            {
                Console.WriteLine("[server] " + line);
            }
            return passed ? 0 : 1;
        }

        private static bool IsOptionValue(string[] args, string arg)
        {
            var index = Array.IndexOf(args, arg);
            return index > 0 && Plays.TryGetValue(args[index - 1], out var option) && option.takesValue;
        }
    }
}
