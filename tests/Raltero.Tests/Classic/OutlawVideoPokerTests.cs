using System;
using System.Linq;
using Com.Casino.Games.OVP;
using Raltero.Cards;
using Raltero.Tests.App;
using UnityEngine;
using Xunit;
using static Raltero.Tests.Classic.ClassicScene;

namespace Raltero.Tests.Classic
{
    public class OutlawVideoPokerTests
    {
        static T Named<T>(string name, Transform parent) where T : Component
        {
            var part = Make<T>(name, parent);
            if (part is OVPButton) part.gameObject.AddComponent<tk2dSprite>();
            return part;
        }

        /// <summary>A card face: the suit, rank and back children PokerCardUi draws on.</summary>
        static PokerCardUi Face(string name, Transform parent)
        {
            var face = Make<PokerCardUi>(name, parent);
            Make<tk2dSprite>("Suit", face.transform).gameObject.AddComponent<MeshRenderer>();
            Make<tk2dTextMesh>("Rank", face.transform).gameObject.AddComponent<MeshRenderer>();
            Make<tk2dSprite>("CardBack", face.transform);
            return face;
        }

        /// <summary>The game's scene: the objects OutlawVideoPoker finds by name and five cards.</summary>
        static OutlawVideoPoker BuildGame(AppHarness app)
        {
            var root = new GameObject("OutlawScene");
            root.SetActive(false);
            var t = root.transform;
            var game = Make<OutlawVideoPoker>("OutlawVideoPoker", t);
            game.gameSounds = OutlawVideoPoker.EnumSoundClipDictionary.New<OutlawVideoPoker.EnumSoundClipDictionary>();
            foreach (OutlawVideoPoker.SoundName sound in Enum.GetValues(typeof(OutlawVideoPoker.SoundName)))
                game.gameSounds.dictionary[sound] = AudioClip.Create(sound.ToString(), 1, 1, 44100, false);
            game.audioSource = Make<AudioSource>("Sfx", t);
            Named<tk2dTextMesh>("CurrentBet", t);
            Named<tk2dAnimatedSprite>("StarAnimations", t);
            Named<OVPButton>("DealBtn", t);
            Named<OVPButton>("BetPlus", t);
            Named<OVPButton>("BetMinus", t);
            Named<tk2dSprite>("BetCenter", t);
            Named<tk2dSprite>("bgOverlay", t);
            var payout = Named<OvpPayoutUI>("Payout", t);
            payout.hand = Enumerable.Range(0, 5).Select(i => Face("Hand" + i, payout.transform)).ToArray();
            payout.buttons = Enumerable.Range(0, 10).Select(i => Make<tk2dSprite>("Row" + i, payout.transform)).ToArray();
            Named<OvpDoubleGameUI>("DoubleGame", t);
            var messages = Named<OvpMessageUI>("GameMessages", t);
            messages.outlawVideoPoker = game;
            messages.scaleAmount = 20; // the scene's value: info texts over 45 characters shrink by length / scaleAmount
            foreach (var name in new[] { "youWinPoup", "youLosePopup", "pushPopup" })
                Set(messages, name, Make<tk2dTextMesh>(name, messages.transform).gameObject);
            foreach (var name in new[] { "infoMessage", "minBetMessage", "limitWarning" })
                Set(messages, name, Make<Animation>(name, messages.transform).gameObject);
            for (var i = 1; i <= 5; i++)
            {
                var card = Make<OvpPlayingCard>("Card" + i, t);
                card.outlawVideoPoker = game;
                var clips = card.gameObject.AddComponent<Animation>();
                foreach (var clip in new[] { "CardFlipIn", "CardShrink", "CardScaleUp" }) clips.AddClip(new AnimationClip { name = clip }, clip);
                Make<tk2dSprite>("FacedownCard", card.transform);
                card.BonusOverlay = Make<Animation>("BonusOverlay", card.transform).gameObject; // a card's bonus badge: its flip clips and amount
                Make<tk2dTextMesh>("Amount", card.BonusOverlay.transform);
                card.pokerCard = Face("Face", card.transform);
                var button = Make<OvpCardButton>("Button", card.transform);
                Set(button, "messageName", "ToggleCardHold");
                Set(button, "targetObject", game.gameObject);
            }
            Make<CardClips>("Card Clips", t);
            foreach (var component in root.GetComponentsInChildren<MonoBehaviour>(true)) Fill(component);
            app.App.Scene.Container.InjectGameObject(root);
            root.SetActive(true);
            return game;
        }

        static T Field<T>(object target, string field) => (T)Get(target, field);

        [Fact]
        public void Hands_are_dealt_held_drawn_and_paid_until_a_win_is_doubled_or_lost()
        {
            using var app = AppHarness.Boot();
            var game = BuildGame(app);
            var server = app.App.Server;
            var user = app.Resolve<Frame.Authentication.IUserModel>().User.Id;
            Assert.True(app.App.RunUntil(() => Field<bool>(game, "fadeIntroComplete"), "cards faded in", 5));
            var poker = Field<OvpPoker>(game, "poker");
            int bet = poker.GetBet();
            int[] Shown() => Enumerable.Range(1, 5).Select(i => GameObject.Find("Card" + i).GetComponent<OvpPlayingCard>().pokerCard.Card).ToArray();
            bool Settled() => !Field<bool>(game, "disableCardSelection");

            // The deck shuffles from a cryptographic source: hands are played until one pays (holding the first card).
            long before = 0;
            int win = 0;
            for (var hands = 0; win == 0; hands++)
            {
                Assert.True(hands < 40, "no winning hand in 40");
                before = server.GetBalance(user, "token");
                game.SendMessage("Deal");
                Assert.True(app.App.RunUntil(() => Field<bool>(game, "secondDeal") && Settled(), "hand dealt", 10));
                var first = poker.getHand().GetCards().ToArray();
                Assert.Equal(first.Select(c => (int)c.CardIndex), Shown());
                game.SendMessage("ToggleCardHold", GameObject.Find("Card1/Button"));
                game.SendMessage("Deal");
                Assert.True(app.App.RunUntil(() => Field<bool>(game, "firstDeal") && Settled(), "hand drawn", 10));
                var drawn = poker.getHand().GetCards();
                Assert.Same(first[0], drawn[0]);
                Assert.Equal(drawn.Select(c => (int)c.CardIndex), Shown());
                win = Field<int>(game, "currentHandWinning");
                var ranked = new PokerHand(new Deck(), 5);
                ranked.SetCards(drawn.ToArray());
                int modifier = Ovp.GetPokerResultModifier(ranked.EvaluateHand());
                Assert.Equal(modifier == 0 ? 0 : modifier * bet + drawn.Sum(c => c.Bonus), win); // card bonuses pay only on a winning hand
                var paid = before - bet + win;
                Assert.True(app.App.RunUntil(() => server.GetBalance(user, "token") == paid, "hand settled", 10));
            }

            // Double or nothing: the risk is taken, the house card shows, the player picks card 2.
            var messages = GameObject.Find("GameMessages").GetComponent<OvpMessageUI>();
            Assert.True(app.App.RunUntil(() => messages.doubleIt.activeSelf, "double offered", 5));
            messages.DoubleIt();
            Assert.True(app.App.RunUntil(() => Field<OvpDoubleGame>(game, "doubleGame")?.doubleCount == 1, "double dealt", 10));
            var dealt = Field<OvpDoubleGame>(game, "doubleGame").getCards();
            Assert.Equal((int)dealt[0].CardIndex, Shown()[0]);
            game.SendMessage("ToggleCardHold", GameObject.Find("Card2/Button"));
            int house = (int)dealt[0].Rank, pick = (int)dealt[1].Rank;
            long doubled = pick > house ? 2 * win : pick == house ? win : 0;
            Assert.Equal(doubled, Field<OvpDoubleGame>(game, "doubleGame").getWinningNum());
            Assert.True(app.App.RunUntil(() => server.GetBalance(user, "token") == before - bet + doubled, "double settled", 10));
        }
    }
}
