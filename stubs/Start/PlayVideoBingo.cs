// Stand-in for the user playing the video bingo from the lobby: load, two rounds, a meta-game step, back to the lobby.
using System;
using System.Collections.Generic;
using System.Linq;
using com.norvedor.videobingo;
using com.norvedor.videobingo.meta;
using com.norvedor.videobingo.zenject;
using Raltero.Modules.Games;
using Zenject;
using Object = UnityEngine.Object;

namespace Start
{
    internal static class PlayVideoBingo
    {
        /// <summary>Plays the video bingo from the lobby: load, two rounds (the free first-time round, then a paid one; one a win, one not) with the meta game between them if the first's Continue opens one, back to the lobby; true when each step did what it should.</summary>
        public static bool Run(AppStart app, string argument)
        {
            if (!Load(app)) return false;
            var game = Game();
            Console.WriteLine($"[play] video bingo loaded: bet options {string.Join(",", game.Resolve<ConfigModel>().betOptions)}");
            var first = Round(app, game, 0, 2);
            var second = first.HasValue ? Round(app, game, 4, 1, true) : null;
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
            return app.RunUntil(() => app.State == "GAME" && Game()?.Resolve<ConfigModel>().betOptions != null && !string.IsNullOrEmpty(Game().Resolve<GameModel>().tlcName),
                "video bingo loaded with its engine config and meta session state", 30);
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
        /// After Continue, the meta game the collection opened (or none: the round starts): its result played on the
        /// meta bingo card (the held collectables daubed), then its Back to Bingo, which starts the next round.
        /// </summary>
        /// <returns>The tokens the meta game paid (null: a step failed).</returns>
        private static long? MetaStep(AppStart app, DiContainer game, int plays)
        {
            MetaBingoTheme1Model Meta() => Object.FindObjectsOfType<VBGameObjectContext>().FirstOrDefault(c => c.GetComponent<MetaGameInstaller>() != null)?.Container.Resolve<MetaBingoTheme1Model>();
            if (!app.RunUntil(() => Calls(app, "POST /videobingo/playbingo") > plays || Meta()?.resultVo?.metaDaubData.Count == 0, "the meta game's result played, or the next round", 30)) return null;
            if (Meta() == null) return 0;
            var result = Meta().resultVo;
            var daubed = Object.FindObjectOfType<MetaBingoCardView>().GetComponentsInChildren<MetaBingoCellView>(true).Where(c => c.stateDaubed.transform.localScale.x > 0).Select(c => c.id);
            Console.WriteLine($"[play] meta bingo: cells daubed {string.Join(" ", daubed)}, bingos before {result.preProcessBingoCount}, won {result.totalPayout}; collection {game.Resolve<CollectionsModel>().GetCollectiblesCount()}");
            return app.RunUntil(() => app.Press(typeof(MetaGameObjectRefs), "backToBingoBtn"), "the meta game's Back to Bingo pressed", 10) ? result.totalPayout : (long?)null;
        }

        /// <summary>
        /// Chooses the bet and cards as the bet panel does, presses play (OnClickPlayBingo; after a round, the results
        /// dialog's Continue, which closes it and plays again), calls the balls as the hopper
        /// does, daubs every called number on the cards as the cells' clicks do (OnDaub: daubs on collectables are reported,
        /// the collection step of the meta game), and ends the round (GameEndCallSignal: the bingo verified and paid).
        /// </summary>
        /// <returns>Whether the round won (null: a step failed or the balance did not add up).</returns>
        public static bool? Round(AppStart app, DiContainer game, int betIndex, int cards, bool again = false)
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
            if (!again) game.Resolve<OnClickPlayBingo>().Dispatch();
            else if (!app.RunUntil(() => app.Press(typeof(PlayAgainDialogView), "continueBtn"), "the results dialog's Continue pressed", 10)) return null;
            long? metaWon = again ? MetaStep(app, game, plays) : 0;
            if (metaWon == null) return null;
            before += metaWon.Value;
            if (!app.RunUntil(() => Calls(app, "POST /videobingo/playbingo") > plays && caller.ballsToCall?.Count > 0 && cardsModel.numCards == cards, "the round's balls and cards", 20)) return null;
            // A new player's first round is the free first-time round (the app sends applyFTUE; its results dialog clears the flag).
            long cost = game.Resolve<PlayerModel>().IsFirstTimeUser ? 0 : model.betPerCard * cards;
            Console.WriteLine($"[play] round started: {(cost == 0 ? "the free first-time round" : "cost " + cost)}");
            var main = MainGame();
            if (main == null)
            {
                Console.WriteLine("[play] the main game is not loaded: no OnDaub or GameEndCallSignal for the round");
                return null;
            }
            // Each ball called as the ball hopper calls it (CallerModel.GetNextBall), and its number clicked on the cards
            // while it is the current ball (OnDaub, as a card's cell click).
            var balls = new List<int>();
            int collectables = Calls(app, "PUT /videobingo/collectable");
            for (var ball = caller.GetNextBall(); ball != null; ball = caller.GetNextBall())
            {
                balls.Add(int.Parse(ball.ballNumber));
                for (int card = 0; card < cards; card++)
                {
                    int cell = cardsModel.GetCellsDataForCard(card).IndexOf(balls[balls.Count - 1]);
                    if (cell >= 0) main.Resolve<OnDaub>().Dispatch(new DaubVO(card, cell, ENUM_DAUB_TYPE.NORMAL));
                }
            }
            Console.WriteLine($"[play] balls called: {string.Join(" ", balls)}");
            for (int card = 0; card < cards; card++)
            {
                var cells = cardsModel.GetCellsDataForCard(card);
                var daubed = Enumerable.Range(0, cells.Count).Where(c => cardsModel.IsCellDaubed(card, c) && cells[c] > 0).Select(c => cells[c] + (cardsModel.IsCollectibleCell(card, c) ? "*" : ""));
                Console.WriteLine($"[play] card {card}: daubed {string.Join(" ", daubed)} (* a collectable)");
            }
            if (!app.RunUntil(() => game.Resolve<GameModel>().numofCollectiblesRequestPending <= 0, "the collectables reported", 10)) return null;
            Console.WriteLine($"[play] collectables: {Calls(app, "PUT /videobingo/collectable") - collectables} reported to the server, {game.Resolve<CollectionsModel>().GetCollectiblesCount()} held in the collection");
            var over = new GameOverDataVO(false, true, 2f, GameOverExitType.PLAY_AGAIN);
            main.Resolve<GameEndCallSignal>().Dispatch(over);
            if (!app.RunUntil(() => Calls(app, "PUT /videobingo/verifybingo") > verifies && over.tokenBalance != 0, "the bingo verified", 20)) return null;
            long after = Tokens(app);
            Console.WriteLine($"[play] result: payout {over.totalPayout}, bingo {over.hasBingo}, balance {before} -> {after} (app {game.Resolve<IContainerManager>().GetTokenBalance()})");
            var dialog = ReferenceCache.instance.gameObjectRefs.GetGameOverPopup();
            Console.WriteLine($"[play] results dialog shown: {dialog.gameObject.activeInHierarchy}, \"{dialog.dialogVO?.Header}\" {dialog.dialogVO?.Info}");
            return after == before - cost + over.totalPayout && dialog.dialogVO?.CoinBalance == over.totalPayout ? over.hasBingo : (bool?)null;
        }
    }
}
