using System.Collections.Generic;
using System.Linq;
using JackpotBoogie;
using Raltero.Slots.Services.SpinService.Data;
using Xunit;

namespace Raltero.Tests.SlotGames
{
    public class JackpotBoogieBonusTests
    {
        /// <summary>
        /// What each gift pick awards, as the gift picks read the server's pick order: a prize its tokens, a star nothing (its count is
        /// kept), the DJ the sum of its 3 rounds, the balloons their prize times the multiplier, the party saver nothing, the party foul
        /// its tokens; each box carries the running total the counter shows.
        /// </summary>
        [Fact]
        public void Each_pick_awards_by_its_kind_and_the_boxes_carry_the_running_total()
        {
            object Round(long tokens) => new Dictionary<string, object> { ["tokens"] = tokens, ["tokens_missed"] = new List<object> { 1L, 2L } };
            object Box(string kind, Dictionary<string, object> values) => new Dictionary<string, object> { [kind] = values };
            var order = new List<object>
            {
                Box("PRIZE", new Dictionary<string, object> { ["tokens"] = 100L }),
                Box("STAR", new Dictionary<string, object> { ["count"] = 1L }),
                Box("DJ_BONUS", new Dictionary<string, object> { ["rounds"] = new List<object> { Round(10), Round(20), Round(30) } }),
                Box("BALLOON_BONUS", new Dictionary<string, object> { ["rounds"] = new List<object> { Round(50),
                    new Dictionary<string, object> { ["multiplier"] = 3L, ["multipliers_missed"] = new List<object> { 1L, 5L } } } }),
                Box("FAKE_FOUL", new Dictionary<string, object> { ["missedTokens"] = new List<object> { 7L, 8L, 9L, 6L } }),
                Box("FOUL", new Dictionary<string, object> { ["tokens"] = 40L, ["tokens_missed"] = new List<object> { 4L, 5L, 6L } }),
            };
            var spin = new SpinResultVO(new int[0]);
            spin.GameSpecificValues["picks"] = new Dictionary<string, object> { ["totalWin"] = 350L, ["pickOrder"] = order };

            var picks = new GiftGameResults(spin, 100);

            Assert.Equal(new long[] { 100, 0, 60, 150, 0, 40 }, picks.allGiftBoxes.Select(box => box.payout));
            Assert.Equal(new long[] { 100, 100, 160, 310, 310, 350 }, picks.allGiftBoxes.Select(box => box.currentTotal));
            Assert.Equal(1, picks.stars);
            Assert.Equal(350, picks.payout);
        }
    }
}
