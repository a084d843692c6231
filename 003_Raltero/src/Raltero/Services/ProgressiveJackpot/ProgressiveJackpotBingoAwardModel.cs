namespace Raltero.Services.ProgressiveJackpot {
    /// <summary>
    /// An object of this class will contain the
    /// bingo related information of a bingo ticket
    /// </summary>
    public class ProgressiveJackpotBingoAwardModel {
        /// <summary>
        /// The award that was won for the
        /// game and tier being consulted.
        /// </summary>
        public readonly long Award;

        /// <summary>
        /// True if the bingo ticket claimed won
        /// the jackpot for the given game and tier
        /// </summary>
        public readonly bool Won;

        /// <summary>
        /// The ID of the game that the bingo ticket
        /// was played in.
        /// </summary>
        public readonly string GameID;

        /// <summary>
        /// The tier corresponding to the
        /// bingo ticket being consulted.
        /// </summary>
        public readonly string Tier;

        /// <summary>
        /// Initializes a new instance of class <see cref="ProgressiveJackpotBingoAwardModel" />
        /// </summary>
        /// <param name="gameID"></param>
        /// <param name="tierID"></param>
        /// <param name="won"></param>
        /// <param name="award"></param>
        public ProgressiveJackpotBingoAwardModel(string gameID, string tierID, bool won, long award) {
            this.GameID = gameID;
            this.Tier = tierID;
            this.Won = won;
            this.Award = award;
        }
    }
}
