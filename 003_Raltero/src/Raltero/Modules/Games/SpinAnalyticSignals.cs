/*
 * Immutable messages for an auto-spin run: its start with the number of spins requested, its end
 * with the total, and a cancel with the total, used and left counts.
 */
namespace Raltero.Modules.Games
{
    public class AutoSpinsBeginSignal
    {
        public readonly int NumberOfSpinsRequested;

        public AutoSpinsBeginSignal(int numberOfSpinsRequested)
        {
            NumberOfSpinsRequested = numberOfSpinsRequested;
        }
    }

    public class AutoSpinsEndSignal
    {
        public readonly int TotalAutoSpins;

        public AutoSpinsEndSignal(int totalAutoSpins)
        {
            TotalAutoSpins = totalAutoSpins;
        }
    }

    public class AutoSpinsCancelledSignal
    {
        public readonly int TotalAutoSpins;
        public readonly int AutospinsUsed;
        public readonly int AutospinsLeft;

        /// <summary>
        /// The counts are stored as given; nothing checks that used plus left equals the total.
        /// </summary>
        public AutoSpinsCancelledSignal(int totalAutoSpins, int autospinsUsed, int autospinsLeft)
        {
            TotalAutoSpins = totalAutoSpins;
            AutospinsUsed = autospinsUsed;
            AutospinsLeft = autospinsLeft;
        }
    }
}
