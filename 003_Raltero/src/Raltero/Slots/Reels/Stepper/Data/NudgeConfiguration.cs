/*
 * Serializable nudge settings: the precog ID that enables the nudge, the reels and neighbour
 * symbols that trigger it, and the reset, up and down values.
 */
using System.Collections.Generic;

namespace Raltero.Slots.Reels.Stepper.Data
{
    [System.Serializable]
    public class NudgeConfiguration
    {
        public string nudgeId;
        public List<int> ReelsThatNudge;
        public List<string> SymbolsThatNudge;
        public float NudgeResetValue;
        public float NudgeUpValue;
        public float NudgeDownValue;
    }
}
