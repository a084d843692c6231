namespace Raltero.Services.ProgressiveJackpot {
    /// <summary>
    /// This signal has to be fired if the consumer needs to wait
    /// for progressive jackpot feeds when the BET button is pressed
    /// for slot games.
    /// </summary>
    public class ProgressiveJackpotDefaultBetSignal {
        /// <summary>
        /// The id of the game for which this signal was fired
        /// </summary>
        public readonly string GameID;

        /// <summary>
        /// The amount to be returned in the signal callback
        /// </summary>
        public readonly long DefaultBet;

        public ProgressiveJackpotDefaultBetSignal(string gameID, long defaultBet) {
            GameID = gameID;
            DefaultBet = defaultBet;
        }
    }
}
