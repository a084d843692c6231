using System;
using System.Collections.Generic;
using System.Linq;
using com.norvedor.videobingo;
using Newtonsoft.Json;
using Raltero.Tests.Slots;
using Xunit;
using Zenject;

namespace Raltero.Tests.VideoBingo
{
    /// <summary>
    /// A video bingo round through the network service the bingo commands call (bound as CommonGameInstaller binds
    /// it) and the bingo's card and caller models, against the server stand-in over HTTP.
    /// </summary>
    public sealed class VideoBingoRoundTests : IDisposable
    {
        private readonly SlotsHarness _harness = new SlotsHarness();
        private readonly DiContainer _game;

        public VideoBingoRoundTests()
        {
            _harness.LoginAsGuest();
            _game = _harness.SceneContainer.CreateSubContainer();
            _game.BindInterfacesAndSelfTo<VBSeamService>().AsSingle();
            _game.Bind<CardsModel>().AsSingle();
            _game.Bind<CallerModel>().AsSingle();
        }

        public void Dispose()
        {
            _harness.Dispose();
        }

        private VBSpinResult Play(long betPerCard, int cards)
        {
            VBSpinResult result = null;
            _game.Resolve<IVBNetworkService>().PlayBingo(betPerCard, cards, "1", false, false, false, false,
                new VBFreeRoundParams(false, false), r => result = r);
            SlotsHarness.RunUntil(() => result != null);
            return result;
        }

        [Fact]
        public void PlayedRoundIsDaubedVerifiedAndPaid()
        {
            var network = _game.Resolve<IVBNetworkService>();
            var cards = _game.Resolve<CardsModel>();
            long start = _harness.Server.GetBalance(_harness.UserId, "token");

            var play = Play(20, 2);
            Assert.Equal(start - 40, play.state.TokenBalance);
            cards.LoadData(play.vbCardList);
            // As OnClickPlayBingoCommand reads the call list.
            var balls = JsonConvert.DeserializeObject<List<CallerBall>>(EncryptionUtilXTea.Decryptstring(play.ballCallList, "BALL_CALL_KEY_PLACEHOLDER"));
            Assert.NotEmpty(balls);
            var called = balls.Select(b => int.Parse(b.ballNumber)).ToList();
            Assert.Equal(called.Count, called.Distinct().Count());

            for (int card = 0; card < 2; card++)
            {
                var cells = cards.GetCellsDataForCard(card);
                for (int cell = 0; cell < cells.Count; cell++)
                    if (called.Contains(cells[cell])) cards.Daub(card, cell, default(ENUM_DAUB_TYPE));
            }

            var verify = new VBSpinParameters(20, 1) { cardCount = 2, verifyBingo = true, daubedBallList = cards.GetDaubResultForCards(2) };
            VBSpinResult verified = null;
            network.VerifyBingo(verify, r => verified = r);
            SlotsHarness.RunUntil(() => verified != null);

            Assert.Equal(verified.Outcomes.Sum(o => (long)o.payout), verified.TotalPayout);
            Assert.Equal(start - 40 + verified.TotalPayout, verified.state.TokenBalance);
            Assert.Equal(verified.state.TokenBalance, _harness.Server.GetBalance(_harness.UserId, "token"));
        }

        [Fact]
        public void BetAboveTheBalanceIsRefused()
        {
            long start = _harness.Server.GetBalance(_harness.UserId, "token");
            VBSpinResult result = null;
            _game.Resolve<IVBNetworkService>().PlayBingo(start, 2, "1", false, false, false, false,
                new VBFreeRoundParams(false, false), r => result = r);
            SlotsHarness.RunUntil(() => _harness.Server.Log.Any(l => l.StartsWith("POST /videobingo/playbingo")));

            Assert.Contains("POST /videobingo/playbingo -> 400", _harness.Server.Log);
            Assert.Null(result);
            Assert.Equal(start, _harness.Server.GetBalance(_harness.UserId, "token"));
        }
    }
}
