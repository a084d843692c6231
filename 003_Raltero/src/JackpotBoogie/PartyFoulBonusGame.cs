/*
 * Fills a GiftBox with a party foul result: one multiplier draw sets the payout, three more give
 * missed values, and a 0 is placed among them at random.
 */
using System;

namespace JackpotBoogie
{
    public class PartyFoulBonusGame
    {
        private PartyFoulPrizeSet _partyFoulSet = new PartyFoulPrizeSet();

        public PartyFoulBonusGame(GiftBox box, long currentBet)
        {
            box.multiplier = _partyFoulSet.PopNextOutcome().multiplier;
            // The cast truncates any fraction, e.g. bet 100 at multiplier 2 pays 200.
            box.payout = (long)(currentBet * box.multiplier);
            
            box.missedValues.Add((long)(currentBet * _partyFoulSet.PopNextOutcome().multiplier));
            box.missedValues.Add((long)(currentBet * _partyFoulSet.PopNextOutcome().multiplier));
            box.missedValues.Add((long)(currentBet * _partyFoulSet.PopNextOutcome().multiplier));
            box.missedValues.Add(0L);
            Random r = new Random();
            int foulIndex = r.Next(4);
            // Swapping index 3 with a random index from 0 to 3 moves the 0 to any of the four
            // slots; this assumes missedValues was empty on entry.
            long temp = box.missedValues[3];
            box.missedValues[3] = box.missedValues[foulIndex];
            box.missedValues[foulIndex] = temp;
        }
    }
}
