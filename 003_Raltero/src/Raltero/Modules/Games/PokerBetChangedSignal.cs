/*
 * Immutable messages for poker bet and speed changes. Each carries the new value and a second
 * value: the previous bet, or a change in speed.
 */
namespace Raltero.Modules.Games
{
    public class PokerBetChangedSignal
    {
        public readonly long SelectedBet;
        public readonly long PreviousBet;

        public PokerBetChangedSignal(long selectedBet, long previousBet)
        {
            SelectedBet = selectedBet;
            PreviousBet = previousBet;
        }
    }
    
    public class PokerSpeedChangedSignal
    {
        public readonly int GameSpeed;
        public readonly int Change;

        public PokerSpeedChangedSignal(int gameSpeed, int change)
        {
            GameSpeed = gameSpeed;
            Change = change;
        }
    }
}
