// Stand-in for the user playing the lobby area's jobs from the lobby.
using System;

namespace Start
{
    internal static partial class PlayJobs
    {
        private static bool Lobby(AppStart app)
        {
            Console.WriteLine("[play] not written yet");
            return false;
        }
    }
}
