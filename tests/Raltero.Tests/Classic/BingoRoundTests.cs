/*
 * Plays classic bingo in a freshly booted app: loading it from the dashboard, dealing and drawing
 * a whole round with a fixed random seed, pausing and speeding up the draw, and resetting the
 * board mid-animation. Each test drives the game with RunUntil or single EngineLoop frames, then
 * reads the game's singletons (card manager, score calculator, wallet) and the server's token
 * balance.
 */
using System.Collections.Generic;
using System.Linq;
using Raltero.Modules.Games;
using Raltero.Tests.App;
using UnityEngine;
using Xunit;

namespace Raltero.Tests.Classic
{
    public class BingoRoundTests
    {
        /// <summary>From the app at DASHBOARD, loads classic bingo as the lobby's bingo machine does; returns its game control once Started.</summary>
        static BingoGameControl LoadGame(AppHarness app)
        {
            // Subscribing before LoadGame means no state change during the load is missed.
            var states = new List<GameActivationState>();
            app.Resolve<IGameActivationModel>().StateChanged += states.Add;
            app.Resolve<IGameActivationService>().LoadGame("classic_bingo", "bingo_sublobby", 0);
            Assert.True(app.App.RunUntil(() => app.App.State == "GAME", "GAME", 30));
            Assert.Contains(GameActivationState.Started, states); // the control's first frame reports it
            return Object.FindObjectOfType<BingoGameControl>();
        }

        [Fact]
        public void A_round_deals_cards_draws_and_daubs_balls_and_pays_its_bingos_through_the_balance_service()
        {
            using var app = AppHarness.Boot();
            var control = LoadGame(app);
            Assert.True(app.App.RunUntil(() => control.CurrentState == BINGO_GAME_STATE.SETUP, "bingo setup", 5));
            var user = app.Resolve<Frame.Authentication.IUserModel>().User.Id;
            long before = app.App.Server.GetBalance(user, "token");
            long wager = BingoWallet.Instance.GetCurrentWager();
            // The opening wager is twice cardValue; the settlement check below subtracts exactly
            // this amount.
            Assert.Equal(BingoScoreCalculator.Instance.cardValue * 2, wager);

            Random.InitState(2); // the cards and the draw come from UnityEngine.Random: this seed gives a bingo
            Object.FindObjectOfType<BingoPlayButton>().PlayPressed();
            // Dealing is complete once every card's slot at index 24, its 25th number, is filled.
            Assert.True(app.App.RunUntil(() => BingoCardManager.Instance.cardList.All(c => c != null && c.CardNumbers[24] != null), "cards dealt", 5));
            Assert.True(app.App.RunUntil(() => BingoCardManager.Instance.WildMode, "wild ball", 30));
            // The wild selection: the player picks a number on a card and confirms.
            var pick = BingoCardManager.Instance.cardList[0].CardNumbers.First(n => n.ScoreState == BINGO_BALL_SCORE_STATE.UNPLAYED);
            pick.OnPress(false);
            BingoCardManager.Instance.wildBallSelection.ConfirmSelection();
            Assert.Equal(BINGO_BALL_SCORE_STATE.SELECTED, pick.ScoreState);

            Assert.True(app.App.RunUntil(() => control.GameOver, "balls drawn", 60));
            // The force-finish button is pressed to move the finished round on to RESULTS.
            Object.FindObjectOfType<BingoForceFinishButton>().OnPress(false);
            Assert.True(app.App.RunUntil(() => control.CurrentState == BINGO_GAME_STATE.RESULTS, "results", 10));

            long won = BingoScoreCalculator.Instance.GetResultsTotal();
            Assert.True(BingoScoreCalculator.Instance.GetTotalBingos() > 0 && won > 0, "bingos " + BingoScoreCalculator.Instance.GetTotalBingos());
            // Settlement is polled because the server balance changes later; for example a start
            // of 1000, a wager of 20 and a win of 50 must reach 1000 - 20 + 50 = 1030.
            Assert.True(app.App.RunUntil(() => app.App.Server.GetBalance(user, "token") == before - wager + won, "balance settled", 10));
        }

        [Fact]
        public void No_ball_is_drawn_while_paused_and_speed_up_shortens_the_ball_delay()
        {
            using var app = AppHarness.Boot();
            var control = LoadGame(app);
            Assert.True(app.App.RunUntil(() => control.CurrentState == BINGO_GAME_STATE.SETUP, "bingo setup", 5));
            var speed = Object.FindObjectOfType<BingoGameSpeedButton>();
            // Index 0 is the starting speed; one press moves to index 1, whose ball delay is 0.05,
            // and lights the second pip.
            Assert.Equal(0, control.GameSpeedIndex);
            speed.OnPress(false);
            Assert.Equal(1, control.GameSpeedIndex);
            Assert.Equal(0.05f, control.GameSpeed);
            Assert.True(speed.speedPips[1].activeSelf);
            speed.OnPress(false); // already the fastest
            Assert.Equal(1, control.GameSpeedIndex);

            Random.InitState(3);
            Object.FindObjectOfType<BingoPlayButton>().PlayPressed();
            // Read once and kept: the test relies on this being the live collection, so its Count
            // grows as balls are drawn.
            var drawn = Object.FindObjectOfType<BingoSelectionBasket>().BallsDrawn;
            Assert.True(app.App.RunUntil(() => drawn.Count > 0, "first ball", 10));
            var pause = Object.FindObjectOfType<BingoPlayPauseButton>();
            pause.PauseButtonPressed();
            Assert.True(pause.pauseOverlay.activeSelf);
            // The count at the moment of pausing; it must not change while paused and must grow
            // again after the overlay is pressed.
            int count = drawn.Count;
            for (var frame = 0; frame < 120; frame++) EngineLoop.RunFrame(); // 40 balls' time at this speed
            Assert.Equal(count, drawn.Count);

            pause.pauseOverlay.GetComponent<BingoPauseOverlayButton>().PauseOverlayPressed();
            Assert.False(pause.pauseOverlay.activeSelf);
            Assert.True(app.App.RunUntil(() => drawn.Count > count, "draw resumed", 5));
        }

        [Fact]
        public void A_board_reset_during_the_add_ball_delay_drops_the_queued_ball_without_an_error()
        {
            using var app = AppHarness.Boot();
            var control = LoadGame(app);
            Assert.True(app.App.RunUntil(() => control.CurrentState == BINGO_GAME_STATE.SETUP, "bingo setup", 5));
            var queue = Object.FindObjectOfType<BingoBallQueue>();
            var errors = new List<string>();
            // Only exceptions are recorded; other logged errors or warnings do not fail the test.
            Application.LogCallback record = (message, stack, type) => { if (type == LogType.Exception) errors.Add(message); };
            Application.logMessageReceived += record;
            try
            {
                var bus = SceneSingleton<BingoEventManager>.Instance;
                // Queues ball 7 straight through the event bus, without a draw, so its delayed add
                // is still pending when the reset arrives.
                bus.TriggerEvent(new BingoBallQueueEvent(new BingoBall(7), false, false));
                EngineLoop.RunFrame(); // the shift animation and the add-ball delay are running
                bus.TriggerEvent(new BingoBoardResetEvent());
                for (var frame = 0; frame < 90; frame++) EngineLoop.RunFrame(); // past addBallDelay
            }
            finally
            {
                // Removed in finally so that a failing frame does not leave the handler listening
                // to later tests' logs.
                Application.logMessageReceived -= record;
            }
            Assert.Empty(errors);
            // The reset must drop the pending ball, so the queue stays empty after the delay has
            // passed.
            Assert.Empty(queue.queueBalls);
        }
    }
}
