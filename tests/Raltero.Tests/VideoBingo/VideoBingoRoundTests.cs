/*
 * Drives video bingo from a booted app, with each test starting from Load, which launches the game
 * and waits for the common game container, the engine config call and the group name. StartRound
 * sets the bet and card count on GameModel, triggers a play, and waits until a new play call is
 * logged, balls and cards are in and the main game container exists; MainGame() is only relied on
 * after that. PlayRound adds calling every ball, daubing matches through OnDaub, and ending the
 * round with GameEndCallSignal. Assertions read the models, the server's request log (entries like
 * "POST /videobingo/playbingo -> 200") and the server-side balance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.norvedor.videobingo;
using com.norvedor.videobingo.loader;
using com.norvedor.videobingo.meta;
using com.norvedor.videobingo.zenject;
using Raltero.Modules.Games;
using Raltero.Tests.App;
using Xunit;
using Zenject;
using Object = UnityEngine.Object;

namespace Raltero.Tests.VideoBingo
{
    /// <summary>
    /// Video bingo from the app at DASHBOARD: loaded as a bingo machine's click loads it, then rounds through the
    /// network service the bingo's commands call (bound by CommonGameInstaller in the loaded game) and its card and
    /// caller models, against the server stand-in over HTTP.
    /// </summary>
    public sealed class VideoBingoRoundTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance per test, so each test boots its own harness and Dispose
        /// tears it down.
        /// </summary>
        private readonly AppHarness _app = AppHarness.Boot();

        public void Dispose()
        {
            _app.Dispose();
        }

        private string UserId => _app.Resolve<Frame.Authentication.IUserModel>().User.Id;

        /// <summary>
        /// Read from the server on every access, so a value taken into a local is a snapshot to
        /// compare against later.
        /// </summary>
        private long Tokens => _app.App.Server.GetBalance(UserId, "token");

        /// <summary>The loaded video bingo's common game container (CommonGameInstaller's context), or null.</summary>
        private static DiContainer Game()
            => Object.FindObjectsOfType<VBGameObjectContext>().FirstOrDefault(c => c.GetComponent<CommonGameInstaller>() != null)?.Container;

        /// <summary>
        /// Null until the main game context exists; each call scans the scene again.
        /// </summary>
        private static DiContainer MainGame()
            => Object.FindObjectsOfType<VBGameObjectContext>().FirstOrDefault(c => c.GetComponent<MainGameInstaller>() != null)?.Container;

        /// <summary>
        /// Counts by prefix, so a prefix without the status counts calls of any outcome, while one
        /// ending in "-&gt; 200" counts only successes.
        /// </summary>
        private int Calls(string prefix) => _app.App.Server.Log.Count(l => l.StartsWith(prefix));

        /// <summary>
        /// A round of the chosen cards at the lowest bet, started by start (play, or the results dialog's Continue): each
        /// ball called as the hopper calls it and clicked on the cards (OnDaub), then ended as the end panel's play-again ends it.
        /// </summary>
        private GameOverDataVO PlayRound(DiContainer game, int cards, Action start)
        {
            var model = game.Resolve<GameModel>();
            var caller = game.Resolve<CallerModel>();
            var cardsModel = game.Resolve<CardsModel>();
            // Bet index 0 is the lowest bet the summary refers to.
            StartRound(game, 0, cards, start);
            // Calls balls until the caller has none left; each GetNextBall makes that ball the
            // current one.
            while (caller.isBallAvailable())
            {
                int number = int.Parse(caller.GetNextBall().ballNumber);
                for (int card = 0; card < cards; card++)
                {
                    // ballNumber is a string, so it is parsed before lookup; IndexOf gives -1 for
                    // a card without the number, and only cards holding it are daubed while this
                    // ball is current.
                    int cell = cardsModel.GetCellsDataForCard(card).IndexOf(number);
                    if (cell >= 0) MainGame().Resolve<OnDaub>().Dispatch(new DaubVO(card, cell, ENUM_DAUB_TYPE.NORMAL));
                }
            }
            // Daubs on collectables send requests of their own; the round is ended only once the
            // pending count has dropped to zero or below.
            Assert.True(_app.App.RunUntil(() => model.numofCollectiblesRequestPending <= 0, "the collectables reported", 10));
            var over = new GameOverDataVO(false, true, 2f, GameOverExitType.PLAY_AGAIN);
            MainGame().Resolve<GameEndCallSignal>().Dispatch(over);
            // tokenBalance starts at zero on the new object, so a non-zero value is taken as the
            // verification answer having been applied.
            Assert.True(_app.App.RunUntil(() => over.tokenBalance != 0, "the bingo verified", 20));
            return over;
        }

        /// <summary>
        /// As the bet panel and the play button do (or start, e.g. the results dialog's Continue): the bet and cards chosen,
        /// the round played, its balls and cards in.
        /// </summary>
        private void StartRound(DiContainer game, int betIndex, int cards, Action start = null)
        {
            // Taken before the play so the wait below needs a call newer than any from earlier
            // rounds.
            int plays = Calls("POST /videobingo/playbingo");
            game.Resolve<GameModel>().betIndex = betIndex;
            game.Resolve<GameModel>().cardsSelected = cards;
            (start ?? game.Resolve<OnClickPlayBingo>().Dispatch)();
            // ballsToCall?.Count is null while the list is missing, and null > 0 is false, so the
            // wait continues; numCards must equal the new count so an earlier round's cards do not
            // satisfy it.
            Assert.True(_app.App.RunUntil(() => Calls("POST /videobingo/playbingo") > plays && game.Resolve<CallerModel>().ballsToCall?.Count > 0
                && game.Resolve<CardsModel>().numCards == cards && MainGame() != null, "the round's balls and cards", 20));
        }

        private DiContainer Load()
        {
            _app.Resolve<IGameActivationService>().LoadGame(VBGameConstants.VB_GAME_ID, "bingo_sublobby", 0);
            // The engine config call and a non-empty group name show the session state has
            // arrived, not just the scene; up to 30 seconds are allowed for loading.
            Assert.True(_app.App.RunUntil(() => _app.App.State == "GAME" && Game() != null && _app.App.Server.Log.Contains("GET /videobingo/engineconfig -> 200")
                && !string.IsNullOrEmpty(Game().Resolve<GameModel>().tlcName), "video bingo loaded with its meta session state", 30));
            return Game();
        }

        [Fact]
        public void LobbyLoadsTheVideoBingoOfTheDefaultGroupForTheDevice()
        {
            var game = Load();

            var loader = Object.FindObjectOfType<VideoBingoLoader>();
            Assert.Equal("jan19_tlc", loader.GetTLCName());
            // The stand-in screen is 1920x1080 at 96 dpi: a tablet by the container manager's diagonal rule.
            Assert.Contains(Object.FindObjectsOfType<VBGameObjectContext>(), c => c.gameObject.name.StartsWith("VB_common_jan19_tlc_tablet"));
            // The engine config must be readable through the network service once loading is done.
            Assert.NotNull(game.Resolve<IVBNetworkService>().GetVBConfig<IVbEngineConfig>());
            Assert.Equal(GameActivationState.Started, _app.Resolve<IGameActivationModel>().State);
            // The theme music plays once the session state is in (its clip from the common prefab's audio list).
            Assert.Equal("ThemeMusic", game.Resolve<CommonGameObjectRefs>().GetAudioController()._AmbientMusic.clip.name);
        }

        [Fact]
        public void ContinuePastTheFirstTimeRoundOpensTheMetaGameOnceTheCollectionIsFullAndTheLobbyIsReachedAfter()
        {
            var game = Load();
            // The first round is the first-time round, started from the play button.
            PlayRound(game, 4, () => game.Resolve<OnClickPlayBingo>().Dispatch());
            // The first-time round's Continue plays again (it clears the first-time flag).
            PlayRound(game, 4, () => Assert.True(_app.App.RunUntil(() => _app.App.Press(typeof(PlayAgainDialogView), "continueBtn"), "Continue pressed", 10)));
            // Two rounds in, no meta context exists yet although the next line shows the
            // collection already at or above what is required.
            Assert.DoesNotContain(Object.FindObjectsOfType<VBGameObjectContext>(), c => c.GetComponent<MetaGameInstaller>() != null);
            Assert.True(game.Resolve<CollectionsModel>().GetCollectiblesCount() >= game.Resolve<CollectionsModel>().maxRequired);

            // The initial state call count is taken so the wait below can see the meta game
            // fetching its own.
            int states = Calls("GET /videobingo/initialstate");
            Assert.True(_app.App.RunUntil(() => _app.App.Press(typeof(PlayAgainDialogView), "continueBtn"), "Continue pressed", 10));
            Assert.True(_app.App.RunUntil(() => Object.FindObjectsOfType<VBGameObjectContext>().Any(c => c.GetComponent<MetaGameInstaller>() != null)
                && Calls("GET /videobingo/initialstate") > states, "the meta game opened with its session state", 20));
            // Still two plays: this Continue opened the meta game rather than starting a third
            // round.
            Assert.Equal(2, Calls("POST /videobingo/playbingo"));
            // The meta bingo's minigame call (on its own session state type) is answered and played on its card: the collection spent.
            var meta = Object.FindObjectsOfType<VBGameObjectContext>().First(c => c.GetComponent<MetaGameInstaller>() != null).Container.Resolve<MetaBingoTheme1Model>();
            // resultVo?. keeps the wait going while no result exists; an empty daub list means
            // every meta daub was played.
            Assert.True(_app.App.RunUntil(() => meta.resultVo?.metaDaubData.Count == 0, "the meta game's minigame result played", 10));
            // Exactly one successful minigame call for this opening.
            Assert.Equal(1, Calls("GET /videobingo/minigame -> 200"));
            Assert.Equal(0, game.Resolve<CollectionsModel>().GetCollectiblesCount());

            // From the game back to the lobby, checked by the app state.
            game.Resolve<IContainerManager>().ReturnToDashboard();
            Assert.True(_app.App.RunUntil(() => _app.App.State == "DASHBOARD", "back in the lobby", 20));
        }

        [Fact]
        public void ExtraBallsPowerUpCallsThreeMoreBallsOnceTheRoundIsOutOfBalls()
        {
            var game = Load();
            var model = game.Resolve<GameModel>();
            var caller = game.Resolve<CallerModel>();
            StartRound(game, 0, 1);
            while (caller.isBallAvailable()) caller.GetNextBall();
            // Copied with ToList because calledBalls keeps growing; the snapshot marks where the
            // extra balls begin.
            var called = caller.calledBalls.ToList();

            // As ExtraBallsBoostMediator once the power-up is bought: its call, the caller's list updated, three more balls.
            VBSpinResult extra = null;
            game.Resolve<IVBNetworkService>().UseExtraBall(new VBSpinParameters(model.betPerCard, 1) { cardCount = 1 }, r => extra = r);
            Assert.True(_app.App.RunUntil(() => extra != null, "the power-up answered", 10));
            MainGame().Resolve<UpdateBallsList>().Dispatch(extra);
            // The count is raised by hand after the list update, as the mediator does, so
            // isBallAvailable turns true for exactly three more calls.
            caller.remainingBallCount += 3;
            while (caller.isBallAvailable()) caller.GetNextBall();

            // Everything past the snapshot is new: three distinct numbers, none called before.
            var added = caller.calledBalls.Skip(called.Count).ToList();
            Assert.Equal(3, added.Distinct().Count());
            Assert.Empty(added.Intersect(called));
        }

        [Fact]
        public void MegaBingoShowsTheBigWinDialogBeforeTheResults()
        {
            var game = Load();
            var model = game.Resolve<GameModel>();
            var caller = game.Resolve<CallerModel>();
            var cards = game.Resolve<CardsModel>();
            StartRound(game, 0, 1);
            var called = caller.ballsToCall.Select(b => int.Parse(b.ballNumber)).ToList();
            var numbers = cards.GetCellsDataForCard(0);
            // Double daubs (the extra-daubs power-up's call) until every number of the card is called: a full card.
            while (numbers.Any(n => n > 0 && !called.Contains(n)))
            {
                VBSpinResult daubs = null;
                game.Resolve<IVBNetworkService>().UseGuaranteedExtraDaub(new VBSpinParameters(model.betPerCard, 1) { cardCount = 1 }, r => daubs = r);
                Assert.True(_app.App.RunUntil(() => daubs != null, "the power-up answered", 10));
                // The update signal puts the power-up's numbers into the caller's
                // numbersToAutodaub, read on the next line.
                MainGame().Resolve<UpdateGuaranteedDaub>().Dispatch(daubs);
                called.AddRange(caller.numbersToAutodaub);
            }
            for (int cell = 0; cell < numbers.Count; cell++)
                if (numbers[cell] > 0) cards.Daub(0, cell, ENUM_DAUB_TYPE.NORMAL);

            var over = new GameOverDataVO(false, true, 2f, GameOverExitType.PLAY_AGAIN);
            MainGame().Resolve<GameEndCallSignal>().Dispatch(over);
            Assert.True(_app.App.RunUntil(() => over.tokenBalance != 0, "the bingo verified", 10));
            // A full card's verification carries a "Mega" payout entry.
            Assert.Contains("Mega", over.bingoPayouts.Keys);
            var bigWin = ReferenceCache.instance.gameObjectRefs.GetBigWinSharePopup();
            var results = ReferenceCache.instance.gameObjectRefs.GetGameOverPopup();
            // Right after the verification the big win popup is up and the results popup is still
            // hidden; its text is the total payout formatted as an unsigned number.
            Assert.True(bigWin.gameObject.activeInHierarchy);
            Assert.Equal(Utility.FormatNumber((ulong)over.totalPayout), bigWin.dialogVO._BigWinText);
            Assert.False(results.gameObject.activeInHierarchy);
            // Its Close shows the results.
            bigWin.BtnClose.onClick.Invoke();
            // Closing the big win brings up the results within ten seconds.
            Assert.True(_app.App.RunUntil(() => results.gameObject.activeInHierarchy, "the results after the big win", 10));
        }

        [Fact]
        public void BingoWithADaubOfABallNotCalledIsRefusedAndNothingPaid()
        {
            var game = Load();
            var caller = game.Resolve<CallerModel>();
            var cards = game.Resolve<CardsModel>();
            StartRound(game, 0, 1);
            var cells = cards.GetCellsDataForCard(0);
            // The first positive cell whose number is not among the round's balls, compared as
            // strings since ballNumber is one, is daubed without ever being called.
            cards.Daub(0, cells.FindIndex(n => n > 0 && caller.ballsToCall.All(b => b.ballNumber != n.ToString())), ENUM_DAUB_TYPE.NORMAL);
            long start = Tokens;

            var over = new GameOverDataVO(false, true, 2f, GameOverExitType.PLAY_AGAIN);
            MainGame().Resolve<GameEndCallSignal>().Dispatch(over);
            // The refusal is seen in the log as a 400 on the verify call.
            Assert.True(_app.App.RunUntil(() => _app.App.Server.Log.Contains("PUT /videobingo/verifybingo -> 400"), "the bingo refused", 10));
            // The condition never holds, so this just runs half a second of frames, its result
            // ignored, letting any late answer land before the checks.
            _app.App.RunUntil(() => false, "a few frames", 0.5f);
            // Refused, the round pays nothing and the server balance is unchanged.
            Assert.Equal(0, over.totalPayout);
            Assert.Equal(start, Tokens);
        }

        [Fact]
        public void RoundPlayedThroughItsCommandsIsDaubedVerifiedAndPaid()
        {
            var game = Load();
            var caller = game.Resolve<CallerModel>();
            var cards = game.Resolve<CardsModel>();
            long start = Tokens;

            // Bet index 4 with four cards, as the first-time round.
            StartRound(game, 4, 4);
            // A new player's first round is the free first-time round: nothing is charged.
            Assert.Equal(start, Tokens);
            var called = caller.ballsToCall.Select(b => int.Parse(b.ballNumber)).ToList();
            // No ball number repeats within a round.
            Assert.Equal(called.Count, called.Distinct().Count());

            for (int card = 0; card < 4; card++)
            {
                var cells = cards.GetCellsDataForCard(card);
                for (int cell = 0; cell < cells.Count; cell++)
                    if (called.Contains(cells[cell])) cards.Daub(card, cell, ENUM_DAUB_TYPE.NORMAL);
            }
            // As the end panel's play-again ends the round.
            var over = new GameOverDataVO(false, true, 2f, GameOverExitType.PLAY_AGAIN);
            MainGame().Resolve<GameEndCallSignal>().Dispatch(over);
            Assert.True(_app.App.RunUntil(() => over.tokenBalance != 0, "the bingo verified", 10));

            // The total is the sum of each bingo's winnings, and the new balance is the start plus
            // that total, matching the server.
            Assert.Equal(over.bingoPayouts.Values.Sum(p => p.bingoWinning), over.totalPayout);
            Assert.Equal(start + over.totalPayout, over.tokenBalance);
            Assert.Equal(over.tokenBalance, Tokens);
            // The results: the play-again dialog is the one shown, with the round's payout.
            var dialog = ReferenceCache.instance.gameObjectRefs.GetGameOverPopup();
            Assert.True(dialog.gameObject.activeInHierarchy);
            // The dialog shows the round's payout, with "You Win!" for any payout above zero and
            // "Try Again" otherwise.
            Assert.Equal(over.totalPayout, dialog.dialogVO.CoinBalance);
            Assert.Equal(over.totalPayout > 0 ? "You Win!" : "Try Again", dialog.dialogVO.Header);
            // Its coins counted into the balance once, when its Continue shows.
            Assert.True(_app.App.RunUntil(() => dialog.continueBtn.IsActive(), "the results dialog's Continue shown", 10));
            // The container manager's balance matches the server's once Continue is shown.
            Assert.Equal(Tokens, game.Resolve<IContainerManager>().GetTokenBalance());
        }

        [Fact]
        public void GuaranteedDaubCallsANumberOfTheCardsAndDaubsIt()
        {
            var game = Load();
            var model = game.Resolve<GameModel>();
            var caller = game.Resolve<CallerModel>();
            var cards = game.Resolve<CardsModel>();
            StartRound(game, 0, 1);
            var called = caller.ballsToCall.Select(b => int.Parse(b.ballNumber)).ToList();

            // As the single-daub boost does once bought: the power-up call, then its ball list and the daub.
            VBSpinResult powerUp = null;
            // Unlike the other power-up calls here, no cardCount is set on these parameters.
            game.Resolve<IVBNetworkService>().UseGuaranteedSingleDaub(new VBSpinParameters(model.betPerCard, 1), r => powerUp = r);
            Assert.True(_app.App.RunUntil(() => powerUp != null, "the power-up answered", 10));
            // The same main game container MainGame() finds.
            var main = Object.FindObjectsOfType<VBGameObjectContext>().First(c => c.GetComponent<MainGameInstaller>() != null).Container;
            // The ball list is updated before the daub is applied, so the apply step has the
            // number to daub.
            main.Resolve<UpdateGuaranteedDaub>().Dispatch(powerUp);
            main.Resolve<ApplyGuaranteedDaub>().Dispatch(ENUM_DAUB_TYPE.SINGLEDAUB_BOOST);

            // Assert.Single fails unless exactly one number was given and returns it.
            int number = Assert.Single(caller.numbersToAutodaub);
            // The guaranteed number is new to the round, yet on card 0, and its cell is daubed.
            Assert.DoesNotContain(number, called);
            int cell = cards.GetCellsDataForCard(0).IndexOf(number);
            Assert.True(cell >= 0);
            Assert.True(cards.IsCellDaubed(0, cell));
        }

        [Fact]
        public void WildBallPickedOnTheBoardIsDaubedAndSentToTheServer()
        {
            var game = Load();
            var caller = game.Resolve<CallerModel>();
            var cards = game.Resolve<CardsModel>();
            StartRound(game, 0, 1);
            // A card number never called, so only the wild ball can daub it.
            int number = cards.GetCellsDataForCard(0).First(n => n > 0 && caller.ballsToCall.All(b => b.ballNumber != n.ToString()));

            // As the number board's pick and the wild ball panel's Confirm (WildBallMediator) do: the daub, then its call.
            MainGame().Resolve<WildBallSelectionSignal>().Dispatch(number);
            MainGame().Resolve<WildBallConfirmSignal>().Dispatch();
            VBSpinResult wild = null;
            game.Resolve<IVBNetworkService>().UseWildBall(new VBSpinParameters(game.Resolve<GameModel>().betPerCard, 1) { wildNumber = number.ToString(), cardCount = 1 }, r => wild = r);
            Assert.True(_app.App.RunUntil(() => wild != null, "the wild ball answered", 10));

            // The wild number joins the called balls and its cell is daubed.
            Assert.Contains(number, caller.calledBalls);
            Assert.True(cards.IsCellDaubed(0, cards.GetCellsDataForCard(0).IndexOf(number)));
        }

        [Fact]
        public void DaubsOnCollectablesAreCollectedAndReportedToTheServer()
        {
            var game = Load();
            var model = game.Resolve<GameModel>();
            var caller = game.Resolve<CallerModel>();
            var cards = game.Resolve<CardsModel>();
            StartRound(game, 0, 4);
            var main = MainGame();

            // Each ball called as the hopper calls it, and its number clicked on the cards while it is the current ball.
            int collected = 0;
            // GetNextBall returns null once the balls run out, ending the loop.
            for (var ball = caller.GetNextBall(); ball != null; ball = caller.GetNextBall())
                for (int card = 0; card < 4; card++)
                {
                    int cell = cards.GetCellsDataForCard(card).IndexOf(int.Parse(ball.ballNumber));
                    if (cell < 0) continue;
                    main.Resolve<OnDaub>().Dispatch(new DaubVO(card, cell, ENUM_DAUB_TYPE.NORMAL));
                    // Counted after the daub, only for cells the cards model marks as holding a
                    // collectable.
                    if (cards.IsCollectibleCell(card, cell)) collected++;
                }
            // Waits for every collectable request to finish before comparing counts.
            Assert.True(_app.App.RunUntil(() => model.numofCollectiblesRequestPending == 0, "the collectables reported", 10));

            Assert.True(collected > 0);
            // Each collected cell adds one to the collection and sends one successful collectable
            // PUT.
            Assert.Equal(collected, game.Resolve<CollectionsModel>().GetCollectiblesCount());
            Assert.Equal(collected, _app.App.Server.Log.Count(l => l == "PUT /videobingo/collectable -> 200"));
        }

        [Fact]
        public void BetAboveTheAppBalanceIsRefusedBeforeTheServerIsAsked()
        {
            var game = Load();
            bool adjusted = false;
            // A delta, not a target: with a balance of 5000 it is -4900, leaving 100.
            _app.Resolve<Frame.Balance.IBalanceService>().UpdateBalanceAsync("token", 100 - Tokens, _ => adjusted = true);
            Assert.True(_app.App.RunUntil(() => adjusted, "the balance brought down to 100", 10));
            var model = game.Resolve<GameModel>();
            // Index 4 with four cards, a bet the test name takes as above the balance of 100.
            model.betIndex = 4;
            model.cardsSelected = 4;
            // Past the free first-time round, as its results dialog leaves the player.
            game.Resolve<PlayerModel>().IsFirstTimeUser = false;

            game.Resolve<OnClickPlayBingo>().Dispatch();
            // Half a second of frames, result ignored, for any request the play might send.
            _app.App.RunUntil(() => false, "a few frames", 0.5f);

            // No play call of any status reached the server, and no balls were handed out.
            Assert.DoesNotContain(_app.App.Server.Log, l => l.StartsWith("POST /videobingo/playbingo"));
            // ballsToCall may be null when no round was played; an empty list stands in for that
            // case in the check.
            Assert.Empty(game.Resolve<CallerModel>().ballsToCall ?? new List<CallerBall>());
            Assert.Equal(100, Tokens);
        }

        [Fact]
        public void BetAboveTheBalanceIsRefused()
        {
            var game = Load();
            long start = Tokens;
            VBSpinResult result = null;
            // The whole balance is passed as the first argument with 2 as the second; the flag
            // before the free-round parameters is false here, where the meta game tests pass true
            // for the first-time round.
            game.Resolve<IVBNetworkService>().PlayBingo(start, 2, "1", false, false, false, false,
                new VBFreeRoundParams(false, false), r => result = r);
            // Waits for any play call to be logged, whatever its status, and ignores the result;
            // the status is checked next.
            _app.App.RunUntil(() => _app.App.Server.Log.Any(l => l.StartsWith("POST /videobingo/playbingo")), "play bingo answered", 10);

            Assert.Contains("POST /videobingo/playbingo -> 400", _app.App.Server.Log);
            // The callback never ran on a refused play, and the balance is unchanged.
            Assert.Null(result);
            Assert.Equal(start, Tokens);
        }
    }
}
