/*
 * Checks that the app's BalanceService, given a framework balance service, turns a BalanceType
 * into the framework's balance id and passes the loaded amount back to its caller. A hand-written
 * FrameBalance records the id it was asked to load and answers with that id's length, so the test
 * can see both which id reached the framework and what came back.
 */
using System;
using Raltero.Services.NetworkServices;
using Xunit;

namespace Raltero.Tests.App
{
    public class BalanceServiceTests
    {
        /// <summary>
        /// Records the last id loaded and completes at once with the id's length as the balance, so
        /// loading "loyalty" gives 7; the parameterless load uses "token", and every set, update
        /// and delete does nothing.
        /// </summary>
        class FrameBalance : Frame.Balance.IBalanceService
        {
            public string Loaded;
            public void LoadBalanceAsync(Action<long> onComplete = null, Action onFailure = null) => LoadBalanceAsync("token", onComplete, onFailure);
            public void LoadBalanceAsync(string balanceId, Action<long> onComplete = null, Action onFailure = null) { Loaded = balanceId; onComplete?.Invoke(balanceId.Length); }
            public void SetBalanceAsync(long balance, Action<long> onComplete = null) { }
            public void SetBalanceAsync(string balanceId, long balance, Action<long> onComplete = null) { }
            public void UpdateBalanceAsync(long increment, Action<long> onComplete = null, Action onFailure = null, bool autoLogout = true, string source = "", bool freeItems = false) { }
            public void UpdateBalanceAsync(string balanceId, long increment, Action<long> onComplete = null, Action onFailure = null, bool autoLogout = true, string source = "", bool freeItems = false) { }
            public void DeleteBalanceAsync(Action onComplete = null) { }
            public void DeleteBalanceAsync(string balanceId, Action onComplete = null) { }
        }

        [Fact]
        public void Loading_a_balance_type_loads_that_balance_from_the_framework()
        {
            var frame = new FrameBalance();
            long loaded = 0;

            new BalanceService(frame, null).LoadBalanceAsync((balance, _) => loaded = balance, BalanceType.loyalty);

            Assert.Equal("loyalty", frame.Loaded);
            // The length check shows the completion callback carried the framework's value through
            // unchanged: "loyalty" gives 7.
            Assert.Equal("loyalty".Length, loaded);
        }
    }
}
