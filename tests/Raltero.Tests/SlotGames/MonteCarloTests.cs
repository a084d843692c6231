using Games.ScriptsOnly.Scripts.Raltero.Slots.GameFeatures.MagicMoney;
using Raltero.Slots.Animation.AnimatedViews;
using Raltero.Slots.Bets;
using Raltero.Slots.GameStates;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Services.Providers;
using Raltero.Tests.App;
using UnityEngine;
using UnityEngine.UI;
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

        /// <summary>
        /// Free spins wait for the player to pick one of three shirts: the picked one shows the free spins the server awarded. Each free
        /// spin turns the reel the server names (wildReels) all wild: it stops showing W on every row; back to IDLE after the last one.
        /// </summary>
        [Fact]
        public void Picked_free_spins_each_land_a_wild_reel()
        {
            using var app = AppHarness.Boot();
            var game = GameLoad.Load(app, "monte_carlo");
            Assert.True(GameLoad.SpinUntil(app, game, () => GameLoad.State(game) == "FREESPINS_PICK"));
            var spin = game.Resolve<ISpinDataProvider>();
            var shirt = Object.FindObjectOfType<FSCherryPickerView>()._MTshirtControllerList[1];
            Assert.False(app.App.RunUntil(() => GameLoad.State(game) != "FREESPINS_PICK", "the player's pick", 3));
            string awarded = spin.CurrentSpinResult.Value("freespins").ToString();
            int wildReels = 0;
            game.Resolve<GameFlowFSMWithoutEnum>().OnTransitioned(t =>
            {
                if (t.Destination.Name != "FREESPIN_WILD_REEL") return;
                var reel = System.Convert.ToInt32(((System.Collections.Generic.List<object>)spin.CurrentSpinResult.Value("wildReels"))[0]);
                for (int row = 0; row < 3; row++) Assert.Equal("W", game.Resolve<IVisibleStoppedTilesModel>().GetTileForCoord(new Vector2(reel, row)).SymbolId);
                wildReels++;
            });

            shirt.GetComponent<Button>().OnPointerClick(null); // the player's pick

            Assert.True(app.App.RunUntil(() => GameLoad.State(game) == "IDLE", "IDLE", 60));
            Assert.Equal(awarded, shirt.EnableText.text);
            Assert.Equal(int.Parse(awarded), wildReels);
            var user = app.Resolve<Frame.Authentication.IUserModel>().User.Id; // each session's win (base spins, the free spins' running total) reached the app's balance
            Assert.Equal(app.App.Server.GetBalance(user, "token"), app.Resolve<Frame.Balance.IBalanceModel>().GetBalance("token"));
        }
    }
}
