/*
 * No-op balance service whose methods never invoke OnComplete, so code waiting on the callback
 * receives neither a balance nor -1.
 */
using System;
using Raltero.Modules.Logic;

namespace Raltero.Services.NetworkServices {
    public class BalanceServiceMock : IBalanceService
    {
        public void LoadBalanceAsync(Action<long, string> OnComplete = null, BalanceType balanceType = BalanceType.token)
        {
        }
 
        public void UpdateBalanceAsync(long increment, string source, Action<long, BalanceType> OnComplete = null, BalanceType balanceType = BalanceType.token)
        {
        }
    }
}
