// Stand-in for the user playing the video bingo from the lobby: load, two rounds, a meta-game step, back to the lobby.
using System;
using System.Collections.Generic;
using System.Linq;
using com.norvedor.videobingo;
using com.norvedor.videobingo.zenject;
using Raltero.Modules.Games;
using Zenject;
using Object = UnityEngine.Object;

namespace Start
{
    internal static class PlayVideoBingo
    {
        /// <summary>Plays the video bingo from the lobby: load, two rounds (one a win, one not), back to the lobby; true when each step did what it should.</summary>
        public static bool Run(AppStart app, string argument)
        {
            if (!Load(app)) return false;
            var game = Game();
            Console.WriteLine($"[play] video bingo loaded: bet options {string.Join(",", game.Resolve<ConfigModel>().betOptions)}");
            var first = Round(app, game, 0, 2);
            var second = first.HasValue ? Round(app, game, 4, 4) : null;
            if (first == null || second == null) return false;
            Console.WriteLine($"[play] rounds: {(first.Value ? "a win" : "no win")}, then {(second.Value ? "a win" : "no win")}");
            // Leaving as the game's exit does (IContainerManager.ReturnToDashboard).
            game.Resolve<IContainerManager>().ReturnToDashboard();
            var back = app.RunUntil(() => app.State == "DASHBOARD", "back in the lobby (DASHBOARD)", 20);
            Console.WriteLine($"[play] back in the lobby: {back}, balance {Tokens(app)}");
            return first != second && back;
        }

        /// <summary>Loads the video bingo as a bingo sublobby machine's click does (SublobbyPresenter.CheckIfIsGameAvailable), until its engine config is in.</summary>
        public static bool Load(AppStart app)
        {
            app.Resolve<IGameActivationService>().LoadGame(VBGameConstants.VB_GAME_ID, "bingo_sublobby", 0);
            return app.RunUntil(() => app.State == "GAME" && Game()?.Resolve<ConfigModel>().betOptions != null, "video bingo loaded with its engine config", 30);
        }

        /// <summary>The container of the loaded video bingo's common game (CommonGameInstaller's context).</summary>
        public static DiContainer Game()
            => Object.FindObjectsOfType<VBGameObjectContext>().FirstOrDefault(c => c.GetComponent<CommonGameInstaller>() != null)?.Container;

        /// <summary>The container of the loaded main game (MainGameInstaller's context), or null before it is loaded.</summary>
        public static DiContainer MainGame()
            => Object.FindObjectsOfType<VBGameObjectContext>().FirstOrDefault(c => c.GetComponent<MainGameInstaller>() != null)?.Container;

        private static long Tokens(AppStart app) => app.Server.GetBalance(app.Resolve<Frame.Authentication.IUserModel>().User.Id, "token");

        private static int Calls(AppStart app, string prefix) => app.Server.Log.Count(l => l.StartsWith(prefix));

        /// <summary>
        /// Chooses the bet and cards as the bet panel does, presses play (OnClickPlayBingo), daubs every called number on
        /// the cards as the cells' clicks do, and ends the round (GameEndCallSignal: the bingo verified and paid).
        /// </summary>
        /// <returns>Whether the round won (null: a step failed or the balance did not add up).</returns>
        public static bool? Round(AppStart app, DiContainer game, int betIndex, int cards)
        {
            var model = game.Resolve<GameModel>();
            var caller = game.Resolve<CallerModel>();
            var cardsModel = game.Resolve<CardsModel>();
            long before = Tokens(app);
            model.betIndex = betIndex;
            model.cardsSelected = cards;
            Console.WriteLine($"[play] round: {cards} cards x {model.betPerCard}, balance {before}");
            int plays = Calls(app, "POST /videobingo/playbingo");
            int verifies = Calls(app, "PUT /videobingo/verifybingo");
            game.Resolve<OnClickPlayBingo>().Dispatch();
            if (!app.RunUntil(() => Calls(app, "POST /videobingo/playbingo") > plays && caller.ballsToCall?.Count > 0 && cardsModel.numCards == cards, "the round's balls and cards", 20)) return null;
            var balls = caller.ballsToCall.Select(b => int.Parse(b.ballNumber)).ToList();
            Console.WriteLine($"[play] balls called: {string.Join(" ", balls)}");
            for (int card = 0; card < cards; card++)
            {
                var cells = cardsModel.GetCellsDataForCard(card);
                var daubed = new List<int>();
                for (int cell = 0; cell < cells.Count; cell++)
                {
                    if (!balls.Contains(cells[cell])) continue;
                    cardsModel.Daub(card, cell, ENUM_DAUB_TYPE.NORMAL);
                    daubed.Add(cells[cell]);
                }
                Console.WriteLine($"[play] card {card}: daubed {string.Join(" ", daubed)}");
            }
            var main = MainGame();
            if (main == null)
            {
                Console.WriteLine("[play] the main game is not loaded: no GameEndCallSignal to end the round");
                return null;
            }
            var over = new GameOverDataVO(false, true, 2f, GameOverExitType.PLAY_AGAIN);
            main.Resolve<GameEndCallSignal>().Dispatch(over);
            if (!app.RunUntil(() => Calls(app, "PUT /videobingo/verifybingo") > verifies && over.tokenBalance != 0, "the bingo verified", 20)) return null;
            long after = Tokens(app);
            Console.WriteLine($"[play] result: payout {over.totalPayout}, bingo {over.hasBingo}, balance {before} -> {after} (app {game.Resolve<IContainerManager>().GetTokenBalance()})");
            return after == before - model.betPerCard * cards + over.totalPayout ? over.hasBingo : (bool?)null;
        }
    }
}
