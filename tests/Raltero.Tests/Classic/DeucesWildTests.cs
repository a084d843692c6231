/*
 * Plays Deuces Wild in the booted app from the deal to a won double-or-nothing. The game is
 * reached through the CardsGame helpers Load and Get, which read its private fields by name. Two
 * fixed UnityEngine.Random seeds set the deal and the double, so both the cards and the outcome
 * are repeatable. After each deal, the hand held by DWPoker is checked against the faces drawn on
 * screen. The payout is checked against an independent DWHand evaluation, and then against the
 * server balance.
 */
using System.Linq;
using Raltero.Tests.App;
using UnityEngine;
using Xunit;
using static Raltero.Tests.Classic.CardsGame;
using Random = UnityEngine.Random;

namespace Raltero.Tests.Classic
{
    public class DeucesWildTests
    {
        [Fact]
        public void A_hand_with_wild_deuces_is_drawn_ranked_and_paid_then_doubled()
        {
            using var app = AppHarness.Boot();
            var root = Load(app, "deucesWild");
            var game = root.GetComponentInChildren<DeucesWild>();
            var sheet = root.GetComponentInChildren<tk2dSpriteCollectionData>();
            var server = app.App.Server;
            var user = app.Resolve<Frame.Authentication.IUserModel>().User.Id;
            // The game takes no deal until its intro fade-in has finished.
            Assert.True(app.App.RunUntil(() => Get<bool>(game, "fadeIntroComplete"), "cards faded in", 5));
            var poker = Get<DWPoker>(game, "poker");
            long before = server.GetBalance(user, "token");
            int bet = poker.GetBet();
            // The first deal counts as done once secondDeal is set and card selection is enabled
            // again, meaning the hand is waiting to be held and drawn.
            bool Dealt() => Get<bool>(game, "secondDeal") && !Get<bool>(game, "disableCardSelection");
            // Reads the sprite name shown on screen slot i (1 to 5) from the tk2d sprite
            // collection, for comparison with the dealt card's name.
            string Face(int i) => sheet.spriteDefinitions[root.Find("Card" + i).GetComponent<DwPokerPlayingCard>().CardSprite.GetComponent<tk2dSprite>().spriteId].name;
            // Builds the name a card is drawn under, suit followed by rank, with the internal rank
            // -1 (a deuce) written as 2.
            string Name(DWCard card) => card.Suit.ToString() + (card.Rank == -1 ? 2 : card.Rank);

            // The seed is set just before the deal, so the shuffle is the first thing that draws
            // from Random.
            Random.InitState(DealSeed); // deck shuffles use UnityEngine.Random: this seed deals a deuce and draws a win
            game.SendMessage("Deal");
            Assert.True(app.App.RunUntil(Dealt, "hand dealt", 10));
            var first = poker.getHand().GetCards().ToArray();
            Assert.Equal(first.Select(Name), Enumerable.Range(1, 5).Select(Face));
            Assert.Contains(first, c => c.Rank == -1);
            // The deal marks exactly the deuces as held, and none of the other cards.
            Assert.All(first, c => Assert.Equal(c.Rank == -1, c.Hold)); // the deal holds its deuces
            // Toggling card 1's button holds it, so the draw must keep at least that card.
            game.SendMessage("ToggleCardHold", root.Find("Card1/Button").gameObject);
            Assert.True(first[0].Hold);

            game.SendMessage("Deal");
            Assert.True(app.App.RunUntil(() => Get<bool>(game, "firstDeal") && !Get<bool>(game, "disableCardSelection"), "hand drawn", 10));
            var drawn = poker.getHand().GetCards();
            // Every held card must still be in the drawn hand. Only unheld cards are replaced.
            Assert.All(first.Where(c => c.Hold), c => Assert.Contains(c, drawn));
            Assert.Equal(drawn.Select(Name), Enumerable.Range(1, 5).Select(Face));
            int win = Get<int>(game, "currentHandWinning");
            Assert.True(win > 0);
            var ranked = new DWHand();
            ranked.SetCards(drawn.ToArray());
            // EvaluateHand returns a paytable multiplier, so the win must equal that multiplier
            // times the bet, worked out here apart from the game's own state.
            Assert.Equal(ranked.EvaluateHand() * bet, win);
            Assert.True(app.App.RunUntil(() => server.GetBalance(user, "token") == before - bet + win, "win paid", 10));

            // Double or nothing: the risk is taken, the house card is dealt face up, the player picks card 2.
            var messages = root.GetComponentInChildren<DwPokerMessageUI>();
            Assert.True(app.App.RunUntil(() => messages.doubleIt.activeSelf, "double offered", 5));
            // The double is reseeded just before DoubleIt, so its house card and the pick come out
            // the same on every run.
            Random.InitState(DoubleSeed);
            messages.DoubleIt();
            var doubleUi = root.GetComponentInChildren<DwPokerDoubleGameUI>(true);
            Assert.True(app.App.RunUntil(() => Get<DWDoubleGame>(game, "doubleGame")?.doubleCount == 1, "double dealt", 10));
            var dealt = Get<DWDoubleGame>(game, "doubleGame").getCards();
            // The house card is dealt face up into slot 1.
            Assert.Equal(Name(dealt[0]), Face(1));
            game.SendMessage("ToggleCardHold", root.Find("Card2/Button").gameObject);
            Assert.True(doubleUi.gameOver);
            Assert.True(dealt[1].Rank > dealt[0].Rank, "this seed's pick beats the house card");
            // After a won double the balance shows twice the hand's win, on top of the original
            // bet being taken.
            Assert.True(app.App.RunUntil(() => server.GetBalance(user, "token") == before - bet + 2 * win, "double paid", 10));
        }

        const int DealSeed = 28;
        const int DoubleSeed = 0;
    }
}
