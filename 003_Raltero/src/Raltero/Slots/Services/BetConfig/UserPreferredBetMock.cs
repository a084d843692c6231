/*
 * Implements IUserPreferredBet with no behaviour. A fetch reports (null, 0), there is no
 * percentage split, and overrides go nowhere.
 */
using System;
using System.Collections.Generic;
using Frame.Authentication;

namespace Raltero.Slots.Services.BetConfig
{
    public class UserPreferredBetMock : IUserPreferredBet
    {
        public void FetchUserPreferredBets(Action<int?, long> OnBetsFetched)
        {
            OnBetsFetched?.Invoke(null, 0);
        }

        public List<int> GetBetIndexPercentage()
        {
            return null;
        }

        public void SetUserPreferredBet(long betAmount)
        {
        }

        /// <summary>
        /// Starts with an empty handler, so the event is never null.
        /// </summary>
        public event Action<long> OnOverrideBetAmount = (_) => { };
    }
}
