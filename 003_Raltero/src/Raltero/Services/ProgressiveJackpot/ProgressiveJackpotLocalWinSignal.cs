/*
 * Signal payload for a local jackpot win, holding the game id, tier, awarded amount and win date,
 * all readonly once the constructor sets them.
 */
using System;

namespace Raltero.Services.ProgressiveJackpot {
    public class ProgressiveJackpotLocalWinSignal {
        public readonly string GameID;
        public readonly string Tier;
        public readonly long Award;
        public readonly DateTime WinDate;

        public ProgressiveJackpotLocalWinSignal(string gameID, string tier, long award, DateTime winDate) {
            GameID = gameID;
            Tier = tier;
            Award = award;
            WinDate = winDate;
        }
    }
}
