// Stand-in for the user playing the video bingo from the lobby: its card pressed in the bingo hall, rounds, a meta-game step, power-ups and the big-win dialog, back to the lobby.
using System;
using System.Collections.Generic;
using System.Linq;
using com.norvedor.videobingo;
using com.norvedor.videobingo.meta;
using com.norvedor.videobingo.zenject;
using Zenject;
using Object = UnityEngine.Object;

namespace Start
{
    internal static class PlayVideoBingo
    {
        /// <summary>
        /// Plays the video bingo from the lobby: load, the free first-time round, a paid one (one a win, one not), the meta
        /// game the next Continue opens (the collection full), a third round from its Back to Bingo with the extra-balls and
        /// double-daub power-ups (a full card: the big-win dialog), back to the lobby; true when each step did what it should.
        /// </summary>
        public static bool Run(AppStart app, string argument)
        {
            if (!Load(app)) return false;
            var game = Game();
            Console.WriteLine($"[play] video bingo loaded: bet options {string.Join(",", game.Resolve<ConfigModel>().betOptions)}");
            var first = Round(app, game, 0, 2);
            var second = first.HasValue ? Round(app, game, 4, 1, true) : null;
            // The meta game opens on a Continue past the first-time round once the collection holds what it needs.
            var third = second.HasValue ? Round(app, game, 0, 1, true, true) : null;
            if (first == null || second == null || third == null) return false;
            Console.WriteLine($"[play] rounds: {(first.Value ? "a win" : "no win")}, then {(second.Value ? "a win" : "no win")}, then {(third.Value ? "a win" : "no win")}");
            // Leaving as the game's exit does (IContainerManager.ReturnToDashboard).
            game.Resolve<IContainerManager>().ReturnToDashboard();
            var back = app.RunUntil(() => app.State == "DASHBOARD", "back in the lobby (DASHBOARD)", 20);
            Console.WriteLine($"[play] back in the lobby: {back}, balance {Tokens(app)}");
            return first != second && _metaSteps > 0 && back;
        }

        /// <summary>Loads the video bingo from its card in the bingo hall, until its engine config is in.</summary>
        public static bool Load(AppStart app)
        {
            return PlayHall.Launch(app, VBGameConstants.VB_GAME_ID) && app.RunUntil(() => app.State == "GAME" && Game()?.Resolve<ConfigModel>().betOptions != null && !string.IsNullOrEmpty(Game().Resolve<GameModel>().tlcName),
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

        /// <summary>Meta steps whose minigame call was answered and its result played (the play needs one).</summary>
        private static int _metaSteps;

        /// <summary>
        /// After Continue, the meta game the collection opened (or none: the round starts): its session state loaded,
        /// its minigame call and result played on the meta bingo card (the held collectables daubed), then its Back to
        /// Bingo, which starts the next round.
        /// </summary>
        /// <returns>The tokens the meta game paid (null: a step failed).</returns>
        private static long? MetaStep(AppStart app, DiContainer game, int plays)
        {
            DiContainer MetaGame() => Object.FindObjectsOfType<VBGameObjectContext>().FirstOrDefault(c => c.GetComponent<MetaGameInstaller>() != null)?.Container;
            int states = Calls(app, "GET /videobingo/initialstate");
            if (!app.RunUntil(() => Calls(app, "POST /videobingo/playbingo") > plays || MetaGame() != null && Calls(app, "GET /videobingo/initialstate") > states,
                "the meta game opened with its session state, or the next round", 30)) return null;
            if (MetaGame() == null) return 0;
            var meta = MetaGame().Resolve<MetaBingoTheme1Model>();
            bool played = app.RunUntil(() => meta.resultVo?.metaDaubData.Count == 0, "the meta game's minigame result played", 10);
            Console.WriteLine($"[play] meta game opened ({game.Resolve<GameModel>().metagameType}, session state {game.Resolve<IVBNetworkService>().GetSessionState()?.GetType().Name}): "
                + $"minigame calls {string.Join(", ", app.Server.Log.Where(l => l.Contains("/videobingo/minigame")).DefaultIfEmpty("none"))}");
            long won = 0;
            if (played)
            {
                _metaSteps++;
                won = meta.resultVo.totalPayout;
                var daubed = Object.FindObjectOfType<MetaBingoCardView>().GetComponentsInChildren<MetaBingoCellView>(true).Where(c => c.stateDaubed.transform.localScale.x > 0).Select(c => c.id);
                Console.WriteLine($"[play] meta bingo: cells daubed {string.Join(" ", daubed)}, bingos before {meta.resultVo.preProcessBingoCount}, won {won}; collection {game.Resolve<CollectionsModel>().GetCollectiblesCount()}");
            }
            return app.RunUntil(() => app.Press(typeof(MetaGameObjectRefs), "backToBingoBtn"), "the meta game's Back to Bingo pressed", 10) ? won : (long?)null;
        }

        /// <summary>
        /// Chooses the bet and cards as the bet panel does, presses play (OnClickPlayBingo; after a round, the results
        /// dialog's Continue, which closes it and plays again), calls the balls as the hopper
        /// does, daubs every called number on the cards as the cells' clicks do (OnDaub: daubs on collectables are reported,
        /// the collection step of the meta game), and ends the round (GameEndCallSignal: the bingo verified and paid).
        /// </summary>
        /// <returns>Whether the round won (null: a step failed or the balance did not add up).</returns>
        public static bool? Round(AppStart app, DiContainer game, int betIndex, int cards, bool again = false, bool extraBalls = false)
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
            // A first-time player's wager-screen tutorial (ShowWagerScreenFTUECommand) is answered by that Play Bingo click.
            bool tutorial = !again && Object.FindObjectOfType<WagerScreenFTUEView>() != null;
            if (!again) game.Resolve<OnClickPlayBingo>().Dispatch();
            else if (!app.RunUntil(() => app.Press(typeof(PlayAgainDialogView), "continueBtn"), "the results dialog's Continue pressed", 10)) return null;
            long? metaWon = again ? MetaStep(app, game, plays) : 0;
            if (metaWon == null) return null;
            before += metaWon.Value;
            if (!app.RunUntil(() => Calls(app, "POST /videobingo/playbingo") > plays && caller.ballsToCall?.Count > 0 && cardsModel.numCards == cards, "the round's balls and cards", 20)) return null;
            // A new player's first round is the free first-time round (the app sends applyFTUE; its results dialog clears the flag).
            long cost = game.Resolve<PlayerModel>().IsFirstTimeUser ? 0 : model.betPerCard * cards;
            Console.WriteLine($"[play] round started: {(cost == 0 ? "the free first-time round" : "cost " + cost)}");
            if (tutorial && !app.RunUntil(() => Object.FindObjectOfType<WagerScreenFTUEView>() == null, "the wager tutorial closed", 5)) return null;
            if (tutorial) Console.WriteLine("[play] wager tutorial shown, closed by the Play Bingo click");
            // The hopper calls its first ball only after the round's start animation (PlayGameStartAnimCommand: a second,
            // then the panels half a second apart), so the balls wait for it too.
            float started = UnityEngine.Time.time;
            if (!app.RunUntil(() => UnityEngine.Time.time >= started + 2f, "the round's start animation", 5)) return null;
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
            void CallBalls()
            {
                while (caller.isBallAvailable())
                {
                    balls.Add(int.Parse(caller.GetNextBall().ballNumber));
                    for (int card = 0; card < cards; card++)
                    {
                        int cell = cardsModel.GetCellsDataForCard(card).IndexOf(balls[balls.Count - 1]);
                        if (cell >= 0) main.Resolve<OnDaub>().Dispatch(new DaubVO(card, cell, ENUM_DAUB_TYPE.NORMAL));
                    }
                }
            }
            CallBalls();
            Console.WriteLine($"[play] balls called: {string.Join(" ", balls)}");
            if (extraBalls)
            {
                // Out of balls: the extra-balls power-up as ExtraBallsBoostMediator uses it once bought (its call, the
                // caller's list updated through UpdateBallsList, three more balls to call), then those balls called.
                VBSpinResult extra = null;
                game.Resolve<IVBNetworkService>().UseExtraBall(new VBSpinParameters(model.betPerCard, 1) { cardCount = cards }, r => extra = r);
                if (!app.RunUntil(() => extra != null, "the extra balls power-up answered", 10)) return null;
                main.Resolve<UpdateBallsList>().Dispatch(extra);
                caller.remainingBallCount += 3;
                int called = balls.Count;
                CallBalls();
                Console.WriteLine($"[play] power-up extra balls: called {string.Join(" ", balls.Skip(called))}, {extra.extraBallPowerUpCount} extra balls left");
                if (balls.Count != called + 3) return null;
                // Then the extra-daubs power-up's double daubs (its call, the numbers auto-daubed as ApplyGuaranteedDaub does)
                // until every number of the first card is called: a full card, a Mega bingo.
                var cells = cardsModel.GetCellsDataForCard(0);
                var daubed = new List<int>();
                while (cells.Any(n => n > 0 && !balls.Contains(n) && !daubed.Contains(n)))
                {
                    VBSpinResult daubs = null;
                    game.Resolve<IVBNetworkService>().UseGuaranteedExtraDaub(new VBSpinParameters(model.betPerCard, 1) { cardCount = cards }, r => daubs = r);
                    if (!app.RunUntil(() => daubs != null, "the double daub power-up answered", 10)) return null;
                    main.Resolve<UpdateGuaranteedDaub>().Dispatch(daubs);
                    daubed.AddRange(caller.numbersToAutodaub);
                    main.Resolve<ApplyGuaranteedDaub>().Dispatch(ENUM_DAUB_TYPE.EXTRADAUBS_BOOST);
                }
                Console.WriteLine($"[play] power-up double daubs: {string.Join(" ", daubed)} daubed");
            }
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
            var bigWin = ReferenceCache.instance.gameObjectRefs.GetBigWinSharePopup();
            if (bigWin.gameObject.activeInHierarchy)
            {
                // A Mega bingo's big-win dialog comes first; its Close shows the results.
                Console.WriteLine($"[play] big-win dialog shown: \"{bigWin.dialogVO._BigWinText}\" ({string.Join(", ", over.bingoPayouts.Select(p => p.Key + " x" + p.Value.bingoCount))})");
                if (!app.RunUntil(() => app.Press(typeof(BigWinDialogView), "BtnClose"), "the big-win dialog's Close pressed", 10)) return null;
            }
            long after = Tokens(app);
            Console.WriteLine($"[play] result: payout {over.totalPayout}, bingo {over.hasBingo}, balance {before} -> {after} (app {game.Resolve<IContainerManager>().GetTokenBalance()})");
            var dialog = ReferenceCache.instance.gameObjectRefs.GetGameOverPopup();
            if (!app.RunUntil(() => dialog.gameObject.activeInHierarchy, "the results dialog shown", 10)) return null;
            Console.WriteLine($"[play] results dialog shown: {dialog.gameObject.activeInHierarchy}, \"{dialog.dialogVO?.Header}\" {dialog.dialogVO?.Info}");
            return after == before - cost + over.totalPayout && dialog.dialogVO?.CoinBalance == over.totalPayout ? over.hasBingo : (bool?)null;
        }
    }
}
