using Raltero.Slots.Animation.AnimatedViews;
using Raltero.Slots.Bets;
using Raltero.Tests.App;
using UnityEngine;
using Xunit;

namespace Raltero.Tests.SlotGames
{
    /// <summary>MonteCarlo: the toaster shown on entering the game goes away at the player's first bet change.</summary>
    public class MonteCarloTests
    {
        [Fact]
        public void Toaster_shown_on_entry_is_hidden_by_the_first_bet_change()
        {
            using var app = AppHarness.Boot();
            var game = GameLoad.Load(app, "monte_carlo");
            var toaster = Object.FindObjectOfType<AnimatedView>().GetComponent<Animator>();
            Assert.True(app.App.RunUntil(() => toaster.GetBool("Shown"), "toaster shown", 5));
            GameLoad.SpinUntil(app, game, _ => true);
            Assert.True(toaster.GetBool("Shown"));

            var bet = game.Resolve<IBetModel>();
            int before = bet.CurrentTotalBet;
            bet.DecreaseBet(); // the game starts at the top coin value its balance allows

            Assert.NotEqual(before, bet.CurrentTotalBet);
            Assert.False(toaster.GetBool("Shown"));
        }
    }
}
