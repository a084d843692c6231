/*
 * Scores bingo events on their own, with no running round: a BingoScoreCalculator is placed in a
 * fresh scene and bingo events are raised on the BingoEventManager bus. SleepingCard provides
 * cards whose only role is to carry a card number. The test then reads per-card scores, the total
 * bingo count and the results total, and finally checks that a reset event clears them.
 */
using UnityEngine;
using Xunit;

namespace Raltero.Tests.Classic
{
    public class BingoScoringTests
    {
        // A card that never wakes (its holder stays inactive), as the score events only read its number.
        static BingoCard SleepingCard(int number)
        {
            var holder = new GameObject("Cards");
            holder.SetActive(false);
            var go = new GameObject("Bingo Card #" + number);
            go.transform.parent = holder.transform;
            var card = go.AddComponent<BingoCard>();
            card.CardNumber = number;
            return card;
        }

        [Fact]
        public void Bingo_events_on_the_bus_score_per_card_with_the_mega_tier_from_the_fourth_bingo()
        {
            // Resets the engine loop before and after, so the calculator and the bus singleton are
            // not shared with other tests.
            EngineLoop.Reset();
            var calc = new GameObject("Score").AddComponent<BingoScoreCalculator>();
            // The per-bingo multipliers are 3, 10 and 30 and a card is worth 100, so every score
            // asserted below is worked out from these.
            calc.bingoMultipliers = new[] { 3, 10, 30 };
            calc.cardValue = 100;
            var bus = SceneSingleton<BingoEventManager>.Instance;
            var first = SleepingCard(1);
            var second = SleepingCard(2);

            bus.TriggerEvent(new BingoGotBingoEvent(1, first, 1));
            // Card 1 now holds 2 bingos, not 3, which the bingosReceived check confirms.
            bus.TriggerEvent(new BingoGotBingoEvent(2, first, 1));   // running count, not an increment
            bus.TriggerEvent(new BingoGotBingoEvent(5, second, 5));
            bus.TriggerEvent(new BingoGotBonusBingoEvent(first));

            Assert.Equal(2, calc.cardScores[1].bingosReceived);
            // Two bingos on card 1 at the second multiplier, 10, worth 100 each: 1000 + 1000 =
            // 2000.
            Assert.Equal(100 * 10 + 100 * 10, calc.GetBingoScoreCard(1));
            // Card 2's count of 5 is past the fourth bingo, so its score follows the mega tier:
            // 100 × 50 × 2 + 100 × 30 = 13000.
            Assert.Equal(100 * 50 * 2 + 100 * 30, calc.GetBingoScoreCard(2));
            Assert.True(calc.HasMegaBingo(2));
            // 2 bingos on card 1 plus 5 on card 2 makes 7.
            Assert.Equal(7, calc.GetTotalBingos());
            Assert.Equal(calc.GetBingoScoreCard(1) + calc.GetBingoScoreCard(2), calc.GetResultsTotal());

            bus.TriggerEvent(new BingoGameResetEvent());
            Assert.Equal(0, calc.GetResultsTotal());
            EngineLoop.Reset();
        }
    }
}
