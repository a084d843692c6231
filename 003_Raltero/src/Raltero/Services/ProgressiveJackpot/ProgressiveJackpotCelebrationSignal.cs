namespace Raltero.Services.ProgressiveJackpot {
    public class ProgressiveJackpotCelebrationSignal {
        /// <summary>
        /// Action to do when firing this signal
        /// </summary>
		public enum CelebrationAction {
			StartCelebration,
			EndCelebration
		}

        /// <summary>
        /// The Game ID
        /// </summary>
		public readonly string GameID;
        /// <summary>
        /// The game jackpot Tier
        /// </summary>
		public readonly string Tier;
        /// <summary>
        /// The CelebrationAction to be taken
        /// </summary>
		public readonly CelebrationAction Action;

		/// <summary>
        /// Initializes a new instance of class <see cref="ProgressiveJackpotCelebrationSignal" />
        /// </summary>
        /// <param name="gameID"></param>
        /// <param name="tier"></param>
        /// <param name="action"></param>
		public ProgressiveJackpotCelebrationSignal(string gameID, string tier, CelebrationAction action) {
			GameID = gameID;
			Tier = tier;
			Action = action;
		}
	}
}
