/*
 * Fetches the player's preferred bets through a callback with a nullable int and a long amount,
 * and stores a new preferred amount. OnOverrideBetAmount reports an amount to use instead.
 */
using System;
using System.Collections.Generic;

namespace Raltero.Slots.Services.BetConfig
{
    public interface IUserPreferredBet {
        void FetchUserPreferredBets(Action<int?, long> OnBetsFetched);
        List<int> GetBetIndexPercentage();
        void SetUserPreferredBet(long betAmount);
        event Action<long> OnOverrideBetAmount;
    }
}
