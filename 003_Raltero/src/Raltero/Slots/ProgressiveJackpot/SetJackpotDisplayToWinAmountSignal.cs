/*
 * Immutable signal carrying just the game id of the display to set to the win amount.
 */
namespace Raltero.Slots.ProgressiveJackpot
{
    public class SetJackpotDisplayToWinAmountSignal
    {
        public readonly string GameID;
        
        public SetJackpotDisplayToWinAmountSignal(string gameID)
        {
            GameID = gameID;
        }
    }
}
