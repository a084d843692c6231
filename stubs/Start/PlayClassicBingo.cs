// Stand-in for the user playing the classic bingo from the lobby: its card pressed in the bingo hall, one round, back to the lobby.
using System;
using System.Linq;
using Frame.Authentication;
using Frame.Orchestration;
using Raltero.WelveTro;
using Object = UnityEngine.Object;

namespace Start
{
    internal static class PlayClassicBingo
    {
        /// <summary>Plays the classic bingo from the lobby: its card pressed in the bingo hall, one round (picking a number for a wild ball), back to the lobby; true when each step did what it should.</summary>
        public static bool Run(AppStart app, string argument)
        {
            var userId = app.Resolve<IUserModel>().User.Id;
            long Balance() => app.Server.GetBalance(userId, "token");
            Console.WriteLine($"[play] balance {Balance()}; loading classic_bingo");
            if (!PlayHall.Launch(app, "classic_bingo") || !app.RunUntil(() => app.State == "GAME", "GAME", 30)) return false;
            var control = Object.FindObjectOfType<BingoGameControl>();
            if (!app.RunUntil(() => control.CurrentState == BINGO_GAME_STATE.SETUP, "bingo setup", 5)) return false;

            long before = Balance(), wager = BingoWallet.Instance.GetCurrentWager();
            Console.WriteLine($"[play] {BingoScoreCalculator.Instance.SelectedCards} cards, wager {wager}; play");
            Object.FindObjectOfType<BingoPlayButton>().PlayPressed();
            var cards = BingoCardManager.Instance;
            while (!control.GameOver)
            {
                if (!app.RunUntil(() => control.GameOver || cards.WildMode, "balls drawn", 60)) return false;
                if (!cards.WildMode) continue;
                // A wild ball: the player picks an unplayed number on a card and confirms.
                var pick = cards.cardList.SelectMany(c => c.CardNumbers).First(n => n.ScoreState == BINGO_BALL_SCORE_STATE.UNPLAYED);
                pick.OnPress(false);
                cards.wildBallSelection.ConfirmSelection();
                Console.WriteLine($"[play] wild ball: picked {pick.Number} on card {pick.cardParentIndex + 1}");
            }
            Object.FindObjectOfType<BingoForceFinishButton>().OnPress(false);
            if (!app.RunUntil(() => control.CurrentState == BINGO_GAME_STATE.RESULTS, "results", 10)) return false;

            var balls = Object.FindObjectOfType<BingoSelectionBasket>().BallsDrawn;
            var score = BingoScoreCalculator.Instance;
            long won = score.GetResultsTotal();
            Console.WriteLine($"[play] {balls.Count} balls: {string.Join(" ", balls.Select(b => b.IsSpecial ? b.SpecialType : $"{b.Letter}{b.Number}"))}");
            var settled = app.RunUntil(() => Balance() == before - wager + won, "balance settled", 10);
            Console.WriteLine($"[play] bingos {score.GetTotalBingos()}, won {won}, balance {before} -> {Balance()}");

            Console.WriteLine("[play] back to the lobby");
            app.Resolve<IOrchestrator>().Fire(GrandTrigger.LOAD_DASHBOARD_INTERNAL, "", ""); // what the top bar's lobby button fires
            var back = app.RunUntil(() => app.State == "DASHBOARD", "DASHBOARD", 30);
            Console.WriteLine($"[play] back in the lobby: {back}, balance {Balance()}");
            return settled && back;
        }
    }
}
