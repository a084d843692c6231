using System;
using System.Collections.Generic;

namespace Raltero.Services.ProgressiveJackpot {

    /// <summary>
    /// An object of this class represents
    /// the configuration for a given game
    /// together with its tiers configuration
    /// </summary>
    public class ProgressiveJackpotConfigModel {

        /// <summary>
        /// The ID of the game being consulted
        /// </summary>
        /// <value></value>
        public string GameID { get; private set; }

        /// <summary>
        /// True if the game being consulted
        /// has progressive jackpots enabled
        /// </summary>
        /// <value></value>
        public bool JackpotAvailable { get; private set; }

        /// <summary>
        /// The list of configurations relative to each available tier
        /// </summary>
        /// <value></value>
        public IList<ProgressiveJackpotTierConfigModel> Tiers { get; private set; }

        /// <summary>
        /// True of the game being consulted is a slot game
        /// </summary>
        /// <value></value>
        public bool IsSlotsGame { get; private set; }

        /// <summary>
        /// Initializes a new instance of class <see cref="ProgressiveJackpotConfigModel" />
        /// </summary>
        /// <param name="gameID"></param>
        /// <param name="jackpotAvailable"></param>
        /// <param name="isSlotsGame"></param>
        public ProgressiveJackpotConfigModel(string gameID, bool jackpotAvailable, bool isSlotsGame) {
            GameID = gameID;
            JackpotAvailable = jackpotAvailable;
            // Tiers starts empty and is filled only through AddTier.
            this.Tiers = new List<ProgressiveJackpotTierConfigModel>();
            this.IsSlotsGame = isSlotsGame;
        }

        /// <summary>
        /// Adds a configuration item to the list of available tier configurations
        /// </summary>
        /// <param name="tierConfiguration"></param>
        public void AddTier(ProgressiveJackpotTierConfigModel tierConfiguration) {
            // Duplicate tiers are not checked and are added again.
            this.Tiers.Add(tierConfiguration);
        }
    }

    /// <summary>
    /// Represents the configuration for a jackpot tier
    /// </summary>
    public class ProgressiveJackpotTierConfigModel {
        /// <summary>
        /// The Tier that this class represents
        /// </summary>
        /// <value></value>
        public string Tier { get; private set; }

        /// <summary>
        /// The start date for this Tier
        /// </summary>
        /// <value></value>
        public DateTime StartDate { get; private set; }

        /// <summary>
        /// A datetime representing the current time of the period for this Tier.
        /// </summary>
        /// <value></value>
        public DateTime CurrentDate { get; private set; }

        /// <summary>
        /// The minimum jackpot that initiates this Tier configuration
        /// </summary>
        /// <value></value>
        public long Seed { get; private set; }

        /// <summary>
        /// The jackpot feed rate for this Tier
        /// </summary>
        /// <value></value>
        public double FeedRate { get; private set; }

        /// <summary>
        /// The amount added to the jackpot when the last game in the Tier was played
        /// </summary>
        /// <value></value>
        public long LastFeed { get; private set; }

        /// <summary>
        /// The minimum bet that shuold be wagered in order to contribute to the jackpot for this Tier
        /// </summary>
        /// <value></value>
        public long MinimumBet { get; private set; }

        /// <summary>
        /// A list of <see cref="JackpotTierTrigger" /> that contain the symbol-ocurrences combo
        /// that this Tier considers a winning ticket
        /// </summary>
        /// <value></value>
        public IList<JackpotTierTrigger> Triggers { get; private set; }

        /// <summary>
        /// Initializes a new instance of class <see cref="ProgressiveJackpotTierConfigModel" />
        /// </summary>
        /// <param name="tier"></param>
        /// <param name="startDate"></param>
        /// <param name="currentDate"></param>
        /// <param name="seed"></param>
        /// <param name="feedRate"></param>
        /// <param name="lastFeed"></param>
        /// <param name="minimumBet"></param>
        public ProgressiveJackpotTierConfigModel(string tier, DateTime startDate, DateTime currentDate, long seed, double feedRate, long lastFeed, long minimumBet) {
            this.Tier = tier;
            this.StartDate = startDate;
            this.CurrentDate = currentDate;
            this.Seed = seed;
            this.FeedRate = feedRate;
            this.LastFeed = lastFeed;
            this.MinimumBet = minimumBet;
            // Triggers starts empty; fill it through AddTrigger.
            this.Triggers = new List<JackpotTierTrigger>();
        }

        /// <summary>
        /// Adds a trigger to the list of available triggers
        /// </summary>
        /// <param name="symbol"></param>
        /// <param name="ocurrences"></param>
        public void AddTrigger(string symbol, int ocurrences) {
            // Each call adds a new trigger, even when the same symbol is already listed.
            this.Triggers.Add(new JackpotTierTrigger(symbol, ocurrences));
        }

    }

    /// <summary>
    /// Represents a trigger for a <see cref="ProgressiveJackpotTierConfigModel" /> triggers list
    /// </summary>
    public class JackpotTierTrigger {
        /// <summary>
        /// The symbol that triggers
        /// </summary>
        /// <value></value>
        public string Symbol { get; }

        /// <summary>
        /// The number of occurences that must be met
        /// for this association to consider a ticket a winning one.
        /// </summary>
        /// <value></value>
        public int Ocurrences { get; }

        /// <summary>
        /// Initializes a new instance of class <see cref="JackpotTierTrigger" />
        /// </summary>
        /// <param name="symbol"></param>
        /// <param name="ocurrences"></param>
        public JackpotTierTrigger(string symbol, int ocurrences) {
            this.Symbol = symbol;
            this.Ocurrences = ocurrences;
        }
    }
}
