using System.Collections.Generic;

namespace Raltero.Slots.Services.BetConfig
{
    /// <summary>
    /// The user's current preferred bets for each game
    /// </summary>
    public class UserPreferredBetData
    {
        public List<string> gameIds = new List<string>();
        public List<int> betIndexPercentage = new List<int>();
    }
}
