using System;
using System.Collections.Generic;
using System.Linq;
using com.norvedor.videobingo;
using com.norvedor.videobingo.loader;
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
        private readonly AppHarness _app = AppHarness.Boot();

        public void Dispose()
        {
            _app.Dispose();
        }

        private string UserId => _app.Resolve<Frame.Authentication.IUserModel>().User.Id;

        private long Tokens => _app.App.Server.GetBalance(UserId, "token");

        /// <summary>The loaded video bingo's common game container (CommonGameInstaller's context), or null.</summary>
        private static DiContainer Game()
            => Object.FindObjectsOfType<VBGameObjectContext>().FirstOrDefault(c => c.GetComponent<CommonGameInstaller>() != null)?.Container;

        private DiContainer Load()
        {
            _app.Resolve<IGameActivationService>().LoadGame(VBGameConstants.VB_GAME_ID, "bingo_sublobby", 0);
            Assert.True(_app.App.RunUntil(() => _app.App.State == "GAME" && Game() != null && _app.App.Server.Log.Contains("GET /videobingo/engineconfig -> 200"), "video bingo loaded", 30));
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
            Assert.NotNull(game.Resolve<IVBNetworkService>().GetVBConfig<IVbEngineConfig>());
            Assert.Equal(GameActivationState.Started, _app.Resolve<IGameActivationModel>().State);
        }

        [Fact]
        public void RoundPlayedThroughItsCommandsIsDaubedVerifiedAndPaid()
        {
            var game = Load();
            var model = game.Resolve<GameModel>();
            var caller = game.Resolve<CallerModel>();
            var cards = game.Resolve<CardsModel>();
            long start = Tokens;

            // As the bet panel and the play button do.
            model.betIndex = 4;
            model.cardsSelected = 4;
            game.Resolve<OnClickPlayBingo>().Dispatch();
            Assert.True(_app.App.RunUntil(() => caller.ballsToCall?.Count > 0 && cards.numCards == 4, "the round's balls and cards", 10));
            Assert.Equal(start - 800, Tokens);
            var called = caller.ballsToCall.Select(b => int.Parse(b.ballNumber)).ToList();
            Assert.Equal(called.Count, called.Distinct().Count());

            for (int card = 0; card < 4; card++)
            {
                var cells = cards.GetCellsDataForCard(card);
                for (int cell = 0; cell < cells.Count; cell++)
                    if (called.Contains(cells[cell])) cards.Daub(card, cell, ENUM_DAUB_TYPE.NORMAL);
            }
            // As the end panel's play-again ends the round.
            var over = new GameOverDataVO(false, true, 2f, GameOverExitType.PLAY_AGAIN);
            var main = Object.FindObjectsOfType<VBGameObjectContext>().First(c => c.GetComponent<MainGameInstaller>() != null).Container;
            main.Resolve<GameEndCallSignal>().Dispatch(over);
            Assert.True(_app.App.RunUntil(() => over.tokenBalance != 0, "the bingo verified", 10));

            Assert.Equal(over.bingoPayouts.Values.Sum(p => p.bingoWinning), over.totalPayout);
            Assert.Equal(start - 800 + over.totalPayout, over.tokenBalance);
            Assert.Equal(over.tokenBalance, Tokens);
            Assert.Equal(Tokens, game.Resolve<IContainerManager>().GetTokenBalance());
        }

        [Fact]
        public void BetAboveTheBalanceIsRefused()
        {
            var game = Load();
            long start = Tokens;
            VBSpinResult result = null;
            game.Resolve<IVBNetworkService>().PlayBingo(start, 2, "1", false, false, false, false,
                new VBFreeRoundParams(false, false), r => result = r);
            _app.App.RunUntil(() => _app.App.Server.Log.Any(l => l.StartsWith("POST /videobingo/playbingo")), "play bingo answered", 10);

            Assert.Contains("POST /videobingo/playbingo -> 400", _app.App.Server.Log);
            Assert.Null(result);
            Assert.Equal(start, Tokens);
        }
    }
}
