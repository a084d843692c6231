using System;

namespace Raltero.Services.ProgressiveJackpot {
    /// <summary>
    /// This signal must be fired in order to
    /// acquire progressive jackpot status via signal callback
    /// </summary>
    public class ProgressiveJackpotStatusSignal {
        /// <summary>
        /// The game identification number for which the status was requested
        /// </summary>
        public readonly string GameID;
        /// <summary>
        /// The jackpot tier for which the status is requested
        /// </summary>
		public readonly string Tier;
        /// <summary>
        /// The last amount fed to the jackpot
        /// </summary>
		public readonly long LastFeed;
        /// <summary>
        /// The start date for the current period of the given tier
        /// </summary>
        public readonly DateTime StartDate;
        /// <summary>
        /// Current date and time for the current period of the given tier
        /// </summary>
		public readonly DateTime CurrentDate;
        /// <summary>
        /// The name of the player that won the given tier last time
        /// </summary>
		public readonly string LastWinnerName;
        /// <summary>
        /// Date at which the last jackpot for this tier was won
        /// </summary>
		public readonly DateTime LastWinnerDate;
        /// <summary>
        /// Last jackpot amount won for this tier
        /// </summary>
		public readonly long LastWinnerAmount;

        /// <summary>
        /// Initializes a new instance of class <see cref="ProgressiveJackpotStatusSignal" />
        /// </summary>
        /// <param name="gameID"></param>
        /// <param name="tier"></param>
        /// <param name="lastFeed"></param>
        /// <param name="startDate"></param>
        /// <param name="currentDate"></param>
        /// <param name="lastWinnerName"></param>
        /// <param name="lastWinnerAmount"></param>
        /// <param name="lastWinnerDate"></param>
		public ProgressiveJackpotStatusSignal(string gameID, string tier, long lastFeed, DateTime startDate, DateTime currentDate, string lastWinnerName, long lastWinnerAmount, DateTime lastWinnerDate) {
			this.GameID = gameID;
			this.Tier = tier;
			this.LastFeed = lastFeed;
			this.StartDate = startDate;
			this.CurrentDate = currentDate;
			this.LastWinnerName = lastWinnerName;
			this.LastWinnerDate = lastWinnerDate;
			this.LastWinnerAmount = lastWinnerAmount;
		}
	}
}
