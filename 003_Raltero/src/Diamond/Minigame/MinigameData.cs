/*
 * Serializable minigame result: total win, pick, extra multiplier and a list of remaining ints.
 */
using System.Collections.Generic;

namespace Diamond.Minigame
{
    [System.Serializable]
    public struct MinigameData
    {
        public int totalWin;
        public int pick;
        public int extraMultiplier;
        public List<int> remaining;
    }
}
