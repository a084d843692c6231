// Stand-in for the user playing the slot game named by --slot from the lobby: load, spin, change the bet, back to the lobby.
using System;

namespace Start
{
    internal static class PlaySlot
    {
        /// <summary>Plays the slot game named by --slot from the lobby: load, spin, change the bet, back to the lobby; true when each step did what it should.</summary>
        public static bool Run(AppStart app, string argument)
        {
            Console.WriteLine("[play] not written yet");
            return false;
        }
    }
}
