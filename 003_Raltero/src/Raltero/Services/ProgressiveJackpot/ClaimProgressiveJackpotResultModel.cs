using System;

namespace Raltero.Services.ProgressiveJackpot {
    /// <summary>
    /// An object of this class will contain the service response
    /// for calling the ClaimProgressiveJackpot SEAM service
    /// </summary>
    public class ClaimProgressiveJackpotResultModel {
        /// <summary>
        /// The ID of the game for which the jackpot was claimed
        /// </summary>
        /// <value></value>
        public string GameID { get; private set; }

        /// <summary>
        /// The tier of the claimed jackpot
        /// </summary>
        /// <value></value>
        public string Tier { get; private set; }

        /// <summary>
        /// The date the jackpot was claimed
        /// </summary>
        /// <value></value>
        public DateTime ClaimDate { get; private set; }

        /// <summary>
        /// The amount awarded due to the jackpot
        /// </summary>
        /// <value></value>
        public long Amount { get; private set; }

        /// <summary>
        /// If the claimed jackpot has been approved
        /// </summary>
        /// <value></value>
        public bool Approved { get; private set; }

        /// <summary>
        /// If the claimed jackpot has been locked
        /// </summary>
        /// <value></value>
        public bool Locked { get; private set; }

        /// <summary>
        /// Initializes a new instance of class <see cref="ClaimProgressiveJackpotResultModel" />
        /// </summary>
        /// <param name="gameID"></param>
        /// <param name="tier"></param>
        /// <param name="claimDate"></param>
        /// <param name="amount"></param>
        /// <param name="approved"></param>
        /// <param name="locked"></param>
        public ClaimProgressiveJackpotResultModel(string gameID, string tier, DateTime claimDate, long amount, bool approved, bool locked) {
            GameID = gameID;
            Tier = tier;
            ClaimDate = claimDate;
            Amount = amount;
            Approved = approved;
            Locked = locked;
        }
    }
}
