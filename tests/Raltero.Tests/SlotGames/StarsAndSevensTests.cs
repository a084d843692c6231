using Raltero.Slots.Bets;
using Raltero.Slots.StarsAndSevens;
using Raltero.Tests.App;
using UnityEngine;
using Xunit;

namespace Raltero.Tests.SlotGames
{
    public class StarsAndSevensTests
    {
        /// <summary>From a total bet of 100000 the jackpot display is eligible and shows the RWB_SEVEN pay (5000) times the bet's base bets, following each bet change; below it, what the minimum bet would win.</summary>
        [Fact]
        public void The_jackpot_ticker_scales_with_the_bet()
        {
            using var app = AppHarness.Boot();
            var game = GameLoad.Load(app, "stars_and_sevens");
            var bets = game.Resolve<IBetModel>();
            var ticker = Object.FindObjectOfType<JackpotController>();

            while (bets.CurrentTotalBet < 100000) bets.IncreaseBet();
            Assert.Equal(("5,000,000", JackpotController.IsJackpotEligible.Yes), (ticker.jackpotTextBase.text, ticker.isJackpotEligible));
            bets.IncreaseBet();
            Assert.Equal(("10,000,000", 200000), (ticker.jackpotTextBase.text, bets.CurrentTotalBet));
            bets.DecreaseBet();
            bets.DecreaseBet();
            Assert.Equal(("5,000,000", JackpotController.IsJackpotEligible.No), (ticker.jackpotTextBase.text, ticker.isJackpotEligible));
        }
    }
}
