using System.Collections.Generic;
using System;

namespace Raltero.Services.ProgressiveJackpot {
    /// <summary>
    /// Represents the current jackpot status info
    /// for a given game
    /// </summary>
    public class ProgressiveJackpotStatusModel {
        /// <summary>
        /// The ID of the game that this status represents
        /// </summary>
		public string GameID { get; private set; }
        /// <summary>
        /// The list of jackpot tier status for this model
        /// </summary>
		public List<ProgressiveJackpotTierStatusModel> TierStatus { get; private set; }

        /// <summary>
        /// Initializes a new instance of class <see cref="ProgressiveJackpotStatusModel" />
        /// </summary>
        /// <param name="gameID"></param>
		public ProgressiveJackpotStatusModel(string gameID) {
			this.GameID = gameID;
			// Starts empty, and AddTierStatus appends without checking for duplicates.
			this.TierStatus = new List<ProgressiveJackpotTierStatusModel>();
		}

        /// <summary>
        /// Adds a <see cref="ProgressiveJackpotTierStatusModel" /> to the <cref name="TierStatus" /> property list
        /// </summary>
        /// <param name="tierStatus"></param>
		public void AddTierStatus(ProgressiveJackpotTierStatusModel tierStatus) {
			this.TierStatus.Add(tierStatus);
		}
	}

    /// <summary>
    /// Represents the current Jackpot status
    /// for a given game Tier
    /// </summary>
    public class ProgressiveJackpotTierStatusModel {
        /// <summary>
        /// The Tier that this class represents
        /// </summary>
		public string Tier { get; private set; }
        /// <summary>
        /// The last feed value for this Tier
        /// </summary>
        public long LastFeed { get; private set; }
        /// <summary>
        /// The current start date for the current period for this Tier
        /// </summary>
		public DateTime StartDate { get; private set; }
        /// <summary>
        /// A datetime representing the current time of the period for this Tier.
        /// </summary>
		public DateTime CurrentDate { get; private set; }
        /// <summary>
        /// A class representing the last winner of this Tier
        /// </summary>
		public ProgressiveJackpotWinnerModel LastWinner { get; private set; }

        /// <summary>
        /// Initializes a new instance of <see cref="ProgressiveJackpotTierStatusModel" />
        /// </summary>
        /// <param name="tier"></param>
        /// <param name="lastFeed"></param>
        /// <param name="startDate"></param>
        /// <param name="currentDate"></param>
        /// <param name="lastWinner"></param>
		public ProgressiveJackpotTierStatusModel(string tier, long lastFeed, DateTime startDate, DateTime currentDate, ProgressiveJackpotWinnerModel lastWinner) {
			// lastWinner is stored as given and may be null.
			this.Tier = tier;
			this.LastFeed = lastFeed;
			this.StartDate = startDate;
			this.CurrentDate = currentDate;
			this.LastWinner = lastWinner;
		}
	}

    /// <summary>
    /// Represents the winner info of a Tier for a given game
    /// </summary>
	public class ProgressiveJackpotWinnerModel {
        /// <summary>
        /// The player name of the winner.
        /// This can be an anonymized 
        /// version of the player name.
        /// </summary>
		public string Name { get; private set; }
        /// <summary>
        /// The amount that was won by this winner
        /// </summary>
        public long Amount { get; private set; }
        /// <summary>
        /// The date in which the jackpot was won
        /// </summary>
		public DateTime Date { get; private set; }

        /// <summary>
        /// Initializes a new instance of class <see cref="ProgressiveJackpotWinnerModel" />
        /// </summary>
        public ProgressiveJackpotWinnerModel(string name, long amount, DateTime date) {
			this.Name = name;
			this.Amount = amount;
			this.Date = date;
		}
	}
}
