using System.Linq;
using Games.CalneVel;
using Raltero.Services.NetworkServices;
using Raltero.Tests.App;
using UnityEngine;
using Xunit;
using Zenject;
using static Raltero.Tests.Classic.ClassicScene;

namespace Raltero.Tests.Classic
{
    public class BingoRoundTests
    {
        /// <summary>
        /// The classic bingo game as its scene holds it: a GameObjectContext with the CalneVel installer,
        /// the controllers under it (reaching each other through their Instance look-ups and the event bus),
        /// the card and ball prefabs as inactive templates.
        /// </summary>
        static BingoGameControl BuildGame(AppHarness app, Transform templates)
        {
            var root = new GameObject("classic_bingo_game");
            root.SetActive(false);
            var context = root.AddComponent<GameObjectContext>();
            context.Installers.Add(root.AddComponent<CalneVelInstaller>());
            var t = root.transform;

            var control = Make<BingoGameControl>("Game Control", t);
            control.GameSpeeds = new[] { 0.1f, 0.05f };
            control.autoDaubCards = true;
            var score = Make<BingoScoreCalculator>("Score Calculator", t);
            score.bingoMultipliers = new[] { 3, 10, 30 };
            score.SelectedCards = 2;
            Make<BingoWallet>("Wallet", t);
            var basket = Make<BingoSelectionBasket>("Ball Selection Basket", t);
            basket.specialBalls = new[] { "2x Bonus; 0,8", "1x Wild; 10,20" };
            Make<BingoBonusBallType>("Bonus", t).typeName = "Bonus";
            Make<BingoWildBallType>("Wild", t).typeName = "Wild";
            Make<BingoBonusBallTracker>("Bonus Ball Tracker", t);

            // A card prefab: the card, its number grid, and the number cell prefab the grid instantiates.
            var number = Make<BingoCardNumber>("Number", templates);
            number.gameObject.AddComponent<BoxCollider>();
            number.anticipationEffect = Make<UISprite>("Anticipation", number.transform).gameObject;
            var card = Make<BingoCard>("Card", templates);
            // A line's oval and square markers: 5 rows, 5 columns, 2 diagonals.
            card.bingoOvals = Enumerable.Range(0, 12).Select(i => Make<UISprite>("Oval" + i, card.transform).gameObject).ToArray();
            card.bingoSquares = Enumerable.Range(0, 12).Select(i => Make<UISprite>("Square" + i, card.transform).gameObject).ToArray();
            var grid = Make<BingoNumberGrid>("Grid", card.transform);
            grid.gridHolderObject = card;
            grid.numberPrefab = number.gameObject;
            grid.populateOnInstantiation = true;
            var ball = Make<BingoBallDisplay>("Queue Ball", templates);
            ball.ballTypes = new[] { "B", "I", "N", "G", "O", "Bonus", "Wild" };
            ball.ballSprites = ball.ballTypes.Select(type => new GameObject(type) { transform = { parent = ball.transform } }).ToArray();

            var cards = Make<BingoCardManager>("Cards", t);
            cards.cardPrefabs = new[] { card.gameObject, card.gameObject };
            cards.wildBallSelection = Make<BingoWildBallSelection>("Wild Selection", t);
            var queue = Make<BingoBallQueue>("Ball Queue", t);
            queue.queueBallDisplayPrefab = ball.gameObject;
            Make<BingoSetupState>("Setup", t);
            Make<BingoPlayState>("Play", t).LetsPlayTitle = Make<UILabel>("Lets Play", t).gameObject;
            Make<BingoResultsState>("Results", t);
            var messages = Make<BingoMessageDisplay>("Messages", t);
            messages.extraSplashNames = new[] { "WildBall" };
            messages.extraSplashes = new[] { new GameObject("Wild Ball Splash") { transform = { parent = templates } } };
            Make<BingoForceFinishButton>("Force Finish", t);
            Make<BingoPlayButton>("Play Button", t).gameObject.AddComponent<BoxCollider>();
            Make<BingoPlayPauseButton>("Pause Button", t).pauseOverlay = Make<BingoPauseOverlayButton>("Pause Overlay", t).gameObject;
            var speed = Make<BingoGameSpeedButton>("Speed Up", t);
            speed.speedDirection = 1;
            speed.speedPips = new[] { new GameObject("Pip1"), new GameObject("Pip2") };
            foreach (var component in root.GetComponentsInChildren<MonoBehaviour>(true).Concat(templates.GetComponentsInChildren<MonoBehaviour>(true)))
                Fill(component);
            app.App.Scene.Container.Inject(context);
            root.SetActive(true);
            return control;
        }

        [Fact]
        public void A_round_deals_cards_draws_and_daubs_balls_and_pays_its_bingos_through_the_balance_service()
        {
            using var app = AppHarness.Boot();
            var templates = new GameObject("Prefabs");
            templates.SetActive(false);
            var control = BuildGame(app, templates.transform);
            var events = SceneSingleton<BingoEventManager>.Instance;
            Assert.True(app.App.RunUntil(() => control.CurrentState == BINGO_GAME_STATE.SETUP, "bingo setup", 5));
            var user = app.Resolve<Frame.Authentication.IUserModel>().User.Id;
            long before = app.App.Server.GetBalance(user, "token");
            long wager = BingoWallet.Instance.GetCurrentWager();
            Assert.Equal(BingoScoreCalculator.Instance.cardValue * 2, wager);

            Random.InitState(3); // the cards and the draw come from UnityEngine.Random: this seed gives a bingo
            Object.FindObjectOfType<BingoPlayButton>().PlayPressed();
            Assert.True(app.App.RunUntil(() => BingoCardManager.Instance.cardList.All(c => c != null && c.CardNumbers[24] != null), "cards dealt", 5));
            Assert.True(app.App.RunUntil(() => BingoCardManager.Instance.WildMode, "wild ball", 30));
            // The wild selection: the player picks a number on a card and confirms.
            var pick = BingoCardManager.Instance.cardList[0].CardNumbers.First(n => n.ScoreState == BINGO_BALL_SCORE_STATE.UNPLAYED);
            pick.OnPress(false);
            BingoCardManager.Instance.wildBallSelection.ConfirmSelection();
            Assert.Equal(BINGO_BALL_SCORE_STATE.SELECTED, pick.ScoreState);

            Assert.True(app.App.RunUntil(() => control.GameOver, "balls drawn", 60));
            Object.FindObjectOfType<BingoForceFinishButton>().OnPress(false);
            Assert.True(app.App.RunUntil(() => control.CurrentState == BINGO_GAME_STATE.RESULTS, "results", 10));

            long won = BingoScoreCalculator.Instance.GetResultsTotal();
            Assert.True(BingoScoreCalculator.Instance.GetTotalBingos() > 0 && won > 0, "bingos " + BingoScoreCalculator.Instance.GetTotalBingos());
            Assert.True(app.App.RunUntil(() => app.App.Server.GetBalance(user, "token") == before - wager + won, "balance settled", 10));
        }

        [Fact]
        public void No_ball_is_drawn_while_paused_and_speed_up_shortens_the_ball_delay()
        {
            using var app = AppHarness.Boot();
            var templates = new GameObject("Prefabs");
            templates.SetActive(false);
            var control = BuildGame(app, templates.transform);
            Assert.True(app.App.RunUntil(() => control.CurrentState == BINGO_GAME_STATE.SETUP, "bingo setup", 5));
            var speed = Object.FindObjectOfType<BingoGameSpeedButton>();
            Assert.Equal(0, control.GameSpeedIndex);
            speed.OnPress(false);
            Assert.Equal(1, control.GameSpeedIndex);
            Assert.Equal(0.05f, control.GameSpeed);
            Assert.True(speed.speedPips[1].activeSelf);
            speed.OnPress(false); // already the fastest
            Assert.Equal(1, control.GameSpeedIndex);

            Random.InitState(3);
            Object.FindObjectOfType<BingoPlayButton>().PlayPressed();
            var drawn = Object.FindObjectOfType<BingoSelectionBasket>().BallsDrawn;
            Assert.True(app.App.RunUntil(() => drawn.Count > 0, "first ball", 10));
            var pause = Object.FindObjectOfType<BingoPlayPauseButton>();
            pause.PauseButtonPressed();
            Assert.True(pause.pauseOverlay.activeSelf);
            int count = drawn.Count;
            for (var frame = 0; frame < 120; frame++) EngineLoop.RunFrame(); // 40 balls' time at this speed
            Assert.Equal(count, drawn.Count);

            pause.pauseOverlay.GetComponent<BingoPauseOverlayButton>().PauseOverlayPressed();
            Assert.False(pause.pauseOverlay.activeSelf);
            Assert.True(app.App.RunUntil(() => drawn.Count > count, "draw resumed", 5));
        }
    }
}
