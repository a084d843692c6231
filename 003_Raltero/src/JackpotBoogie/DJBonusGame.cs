/*
 * Pre-rolls three DJ picks into a GiftBox, one per tier from 1 to 3, each a bet-scaled prize in
 * values with two bet-scaled misses, and adds the three prizes to the payout.
 */
using Raltero.Slots.Services.SpinService.Data;
using UnityEngine;

namespace JackpotBoogie
{
	public class DJBonusGame
	{
		private DJGameSet _djSet = new DJGameSet();

		public DJBonusGame(GiftBox box, long currentBet)
		{
			_djSet.UpdateTier(1);

			var prizeValue = (long)(currentBet * _djSet.PopNextOutcome().multiplier);

			box.values.Add(prizeValue);
			box.missedValues.Add((long)(currentBet * _djSet.PopNextOutcome().multiplier));
			box.missedValues.Add((long)(currentBet * _djSet.PopNextOutcome().multiplier));

			_djSet.UpdateTier(2);

			prizeValue = (long)(currentBet * _djSet.PopNextOutcome().multiplier);

			box.values.Add(prizeValue);
			box.missedValues.Add((long)(currentBet * _djSet.PopNextOutcome().multiplier));
			box.missedValues.Add((long)(currentBet * _djSet.PopNextOutcome().multiplier));

			_djSet.UpdateTier(3);

			prizeValue = (long)(currentBet * _djSet.PopNextOutcome().multiplier);

			box.values.Add(prizeValue);
			box.missedValues.Add((long)(currentBet * _djSet.PopNextOutcome().multiplier));
			box.missedValues.Add((long)(currentBet * _djSet.PopNextOutcome().multiplier));

			// With bet 100 and multipliers 2, 3 and 5 the values are 200, 300 and 500, adding 1000
			// to box.payout.
			for (int i = 0; i < box.values.Count; i++)
			{
				box.payout += box.values[i];
			}
		}
	}
}
