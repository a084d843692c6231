using System;
using Raltero.Services.NetworkServices;
using Raltero.Services.UserService;

namespace Frame.UserModel
{
    /// <summary>
    /// The kit's fake user and its balances, kept in memory: a game run by the mock container
    /// reads the user from it and bets and wins on its token balance.
    /// </summary>
    public class UserModelMock : IUserModel, IBalanceModel
    {
        public string Id { get; }
        public string FullName => Id;
        public bool HasFacebook => false;

        public long Balance { get; private set; }
        public long CreditBalance { get; private set; }

        public event Action<long, long, BalanceType> BalanceUpdated;

        public UserModelMock(string id, long initialBalance)
        {
            Id = id;
            Balance = initialBalance;
        }

        public void SetBalance(long newBalance, BalanceType balanceType = BalanceType.token)
        {
            var oldBalance = balanceType == BalanceType.credit ? CreditBalance : Balance;
            if (balanceType == BalanceType.credit)
            {
                CreditBalance = newBalance;
            }
            else
            {
                Balance = newBalance;
            }
            BalanceUpdated?.Invoke(oldBalance, newBalance, balanceType);
        }

        public void AddToBalance(long amount, BalanceType balanceType = BalanceType.token)
        {
            SetBalance((balanceType == BalanceType.credit ? CreditBalance : Balance) + amount, balanceType);
        }

        public bool CanWager(long amount, BalanceType balanceType = BalanceType.token)
        {
            return balanceType == BalanceType.token && Balance >= amount;
        }
    }
}
