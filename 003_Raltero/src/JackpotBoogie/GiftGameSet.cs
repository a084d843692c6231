/*
 * Defines the pool of gift outcomes for the gift bonus game as a weighted list built by overriding
 * CreateWeightedList. Every entry carries weight 1, so the types differ only in how many entries
 * each has: 12 STAR, 10 PRIZE, 5 FAKE_FOUL, 4 FOUL, 2 DJ_BONUS and 2 BALLOON_BONUS, 35 in all.
 */
using System.Collections.Generic;
using UnityEngine;

namespace JackpotBoogie
{
    public class GiftGameSet : WeightedList<GiftItem>
    {
        protected override IEnumerable<GiftItem> CreateWeightedList()
        {
            // To change how often a type comes up, add or remove its entries or give them weights
            // other than 1. With equal weights a type's share is its entry count over the total,
            // so 12 STAR entries out of 35 make up just over a third of the combined weight.
            return new List<GiftItem>
            {
                new GiftItem(GiftGameType.STAR, 1),
                new GiftItem(GiftGameType.STAR, 1),
                new GiftItem(GiftGameType.STAR, 1),
                new GiftItem(GiftGameType.STAR, 1),
                new GiftItem(GiftGameType.STAR, 1),
                new GiftItem(GiftGameType.STAR, 1),
                new GiftItem(GiftGameType.STAR, 1),
                new GiftItem(GiftGameType.STAR, 1),
                new GiftItem(GiftGameType.STAR, 1),
                new GiftItem(GiftGameType.STAR, 1),
                new GiftItem(GiftGameType.STAR, 1),
                new GiftItem(GiftGameType.STAR, 1),
                new GiftItem(GiftGameType.PRIZE, 1),
                new GiftItem(GiftGameType.PRIZE, 1),
                new GiftItem(GiftGameType.PRIZE, 1),
                new GiftItem(GiftGameType.PRIZE, 1),
                new GiftItem(GiftGameType.PRIZE, 1),
                new GiftItem(GiftGameType.PRIZE, 1),
                new GiftItem(GiftGameType.PRIZE, 1),
                new GiftItem(GiftGameType.PRIZE, 1),
                new GiftItem(GiftGameType.PRIZE, 1),
                new GiftItem(GiftGameType.PRIZE, 1),
                new GiftItem(GiftGameType.FAKE_FOUL, 1),
                new GiftItem(GiftGameType.FAKE_FOUL, 1),
                new GiftItem(GiftGameType.FAKE_FOUL, 1),
                new GiftItem(GiftGameType.FAKE_FOUL, 1),
                new GiftItem(GiftGameType.FAKE_FOUL, 1),
                new GiftItem(GiftGameType.DJ_BONUS, 1),
                new GiftItem(GiftGameType.DJ_BONUS, 1),
                new GiftItem(GiftGameType.BALLOON_BONUS, 1),
                new GiftItem(GiftGameType.BALLOON_BONUS, 1),
                new GiftItem(GiftGameType.FOUL, 1),
                new GiftItem(GiftGameType.FOUL, 1),
                new GiftItem(GiftGameType.FOUL, 1),
                new GiftItem(GiftGameType.FOUL, 1)
            };
        }
    }
}
