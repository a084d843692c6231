// Stand-in for the user playing the store area's jobs from the lobby.
using System;

namespace Start
{
    internal static partial class PlayJobs
    {
        private static bool Store(AppStart app)
        {
            Console.WriteLine("[play] not written yet");
            return false;
        }
    }
}
