using System;
using System.Linq;
using Raltero.Tests.App;
using UnityEngine;
using Xunit;
using static Raltero.Tests.Classic.ClassicScene;
using Random = UnityEngine.Random;

namespace Raltero.Tests.Classic
{
    public class DeucesWildTests
    {
        static T Named<T>(string name, Transform parent) where T : Component
        {
            var part = Make<T>(name, parent);
            if (part is DWButton) part.gameObject.AddComponent<tk2dSprite>();
            return part;
        }

        /// <summary>The game's scene: the objects DeucesWild finds by name, five cards over one sprite sheet.</summary>
        static DeucesWild BuildGame(AppHarness app, out tk2dSpriteCollectionData sheet)
        {
            var root = new GameObject("DeucesWildScene");
            root.SetActive(false);
            var t = root.transform;
            sheet = Make<tk2dSpriteCollectionData>("Card Sheet", t);
            sheet.spriteDefinitions = "hscd".SelectMany(s => Enumerable.Range(2, 13).Select(r => s.ToString() + r)).Append("cardback")
                .Select(n => new tk2dSpriteDefinition { name = n }).ToArray();
            var game = Make<DeucesWild>("DeucesWild", t);
            game.gameSounds = DeucesWild.DWEnumSoundClipDictionary.New<DeucesWild.DWEnumSoundClipDictionary>();
            foreach (DeucesWild.SoundName sound in Enum.GetValues(typeof(DeucesWild.SoundName)))
                game.gameSounds.dictionary[sound] = AudioClip.Create(sound.ToString(), 1, 1, 44100, false);
            game.audioSource = Make<AudioSource>("Sfx", t);
            game.musicSource = Make<AudioSource>("Music", t);
            Named<tk2dTextMesh>("CurrentBet", t);
            Named<DWButton>("DealBtn", t);
            Named<DWButton>("BetPlus", t);
            Named<DWButton>("BetMinus", t);
            Named<tk2dSprite>("BetCenter", t);
            new GameObject("bgOverlay").transform.parent = t;
            var payout = Named<DwPokerPayoutUI>("Payout", t);
            payout.hand = Enumerable.Range(0, 5).Select(i => Make<tk2dSprite>("Hand" + i, payout.transform)).ToArray();
            payout.buttons = Enumerable.Range(0, 10).Select(i => Make<tk2dSprite>("Row" + i, payout.transform)).ToArray();
            Named<DwPokerDoubleGameUI>("DoubleGame", t);
            var messages = Named<DwPokerMessageUI>("GameMessages", t);
            messages.deucesWild = game;
            foreach (var name in new[] { "youWinPoup", "youLosePopup", "pushPopup" })
                Set(messages, name, Make<tk2dTextMesh>(name, messages.transform).gameObject);
            foreach (var name in new[] { "infoMessage", "minBetMessage", "limitWarning" })
                Set(messages, name, Make<Animation>(name, messages.transform).gameObject);
            for (var i = 1; i <= 5; i++)
            {
                var card = Make<DwPokerPlayingCard>("Card" + i, t);
                card.deucesWild = game;
                var clips = card.gameObject.AddComponent<Animation>();
                foreach (var clip in new[] { "CardFlipIn", "CardShrink", "CardScaleUp" }) clips.AddClip(new AnimationClip { name = clip }, clip);
                Make<tk2dSprite>("FacedownCard", card.transform);
                card.CardSprite = Make<tk2dSprite>("Face", card.transform).gameObject;
                card.CardSprite.GetComponent<tk2dSprite>().Collection = sheet;
                var button = Make<DwPokerCardButton>("Button", card.transform);
                button.messageName = "ToggleCardHold";
                button.targetObject = game.gameObject;
            }
            Make<CardClips>("Card Clips", t);
            foreach (var component in root.GetComponentsInChildren<MonoBehaviour>(true)) Fill(component);
            app.App.Scene.Container.InjectGameObject(root);
            root.SetActive(true);
            return game;
        }

        static T Field<T>(object target, string field) => (T)Get(target, field);

        [Fact]
        public void A_hand_with_wild_deuces_is_drawn_ranked_and_paid_then_doubled()
        {
            using var app = AppHarness.Boot();
            var game = BuildGame(app, out var sheet);
            var server = app.App.Server;
            var user = app.Resolve<Frame.Authentication.IUserModel>().User.Id;
            Assert.True(app.App.RunUntil(() => Field<bool>(game, "fadeIntroComplete"), "cards faded in", 5));
            var poker = Field<DWPoker>(game, "poker");
            long before = server.GetBalance(user, "token");
            int bet = poker.GetBet();
            bool Dealt() => Field<bool>(game, "secondDeal") && !Field<bool>(game, "disableCardSelection");
            string Face(int i) => sheet.spriteDefinitions[GameObject.Find("Card" + i).GetComponent<DwPokerPlayingCard>().CardSprite.GetComponent<tk2dSprite>().spriteId].name;
            string Name(DWCard card) => card.Suit.ToString() + (card.Rank == -1 ? 2 : card.Rank);

            Random.InitState(DealSeed); // deck shuffles use UnityEngine.Random: this seed deals a deuce and draws a win
            game.SendMessage("Deal");
            Assert.True(app.App.RunUntil(Dealt, "hand dealt", 10));
            var first = poker.getHand().GetCards().ToArray();
            Assert.Equal(first.Select(Name), Enumerable.Range(1, 5).Select(Face));
            Assert.Contains(first, c => c.Rank == -1);
            Assert.All(first, c => Assert.Equal(c.Rank == -1, c.Hold)); // the deal holds its deuces
            game.SendMessage("ToggleCardHold", GameObject.Find("Card1/Button"));
            Assert.True(first[0].Hold);

            game.SendMessage("Deal");
            Assert.True(app.App.RunUntil(() => Field<bool>(game, "firstDeal") && !Field<bool>(game, "disableCardSelection"), "hand drawn", 10));
            var drawn = poker.getHand().GetCards();
            Assert.All(first.Where(c => c.Hold), c => Assert.Contains(c, drawn));
            Assert.Equal(drawn.Select(Name), Enumerable.Range(1, 5).Select(Face));
            int win = Field<int>(game, "currentHandWinning");
            Assert.True(win > 0);
            var ranked = new DWHand();
            ranked.SetCards(drawn.ToArray());
            Assert.Equal(ranked.EvaluateHand() * bet, win);
            Assert.True(app.App.RunUntil(() => server.GetBalance(user, "token") == before - bet + win, "win paid", 10));

            // Double or nothing: the risk is taken, the house card is dealt face up, the player picks card 2.
            var messages = GameObject.Find("GameMessages").GetComponent<DwPokerMessageUI>();
            Assert.True(app.App.RunUntil(() => messages.doubleIt.activeSelf, "double offered", 5));
            Random.InitState(DoubleSeed);
            messages.DoubleIt();
            var doubleUi = GameObject.Find("DoubleGame").GetComponent<DwPokerDoubleGameUI>();
            Assert.True(app.App.RunUntil(() => Field<DWDoubleGame>(game, "doubleGame")?.doubleCount == 1, "double dealt", 10));
            var dealt = Field<DWDoubleGame>(game, "doubleGame").getCards();
            Assert.Equal(Name(dealt[0]), Face(1));
            game.SendMessage("ToggleCardHold", GameObject.Find("Card2/Button"));
            Assert.True(doubleUi.gameOver);
            Assert.True(dealt[1].Rank > dealt[0].Rank, "this seed's pick beats the house card");
            Assert.True(app.App.RunUntil(() => server.GetBalance(user, "token") == before - bet + 2 * win, "double paid", 10));
        }

        const int DealSeed = 28;
        const int DoubleSeed = 0;
    }
}
