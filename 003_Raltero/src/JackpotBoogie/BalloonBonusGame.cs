/*
 * Pre-rolls a two-stage balloon pick into a GiftBox: first a bet-scaled prize with its misses,
 * then a draw from the tier 2 table that sets the multiplier and payout. BalloonGameSet supplies
 * the draws from per-tier tables and rebuilds its items when the tier changes.
 */
using System.Collections.Generic;
using Raltero.Slots.Services.SpinService.Data;
using UnityEngine;

namespace JackpotBoogie
{
	public class BalloonBonusGame
	{
		private BalloonGameSet _balloonSet;

		public BalloonBonusGame(GiftBox box, long currentBet)
		{
			_balloonSet = new BalloonGameSet();

			// With bet 100 and a drawn multiplier of 3 the stage-one prize is 300; the long cast
			// drops any fraction.
			var prizeValue = (long)(currentBet * _balloonSet.PopNextOutcome().multiplier);

			box.values.Add(prizeValue);
			// The view reads missedValues in order, so these four are the stage-one misses and the
			// four added below are the stage-two ones.
			box.missedValues.Add((long)(currentBet * _balloonSet.PopNextOutcome().multiplier));
			box.missedValues.Add((long)(currentBet * _balloonSet.PopNextOutcome().multiplier));
			box.missedValues.Add((long)(currentBet * _balloonSet.PopNextOutcome().multiplier));
			box.missedValues.Add((long)(currentBet * _balloonSet.PopNextOutcome().multiplier));

			_balloonSet.UpdateTier(2);
			// Switching tiers rebuilds the item list, so this and the following draws come from
			// the tier 2 table.
			box.multiplier = _balloonSet.PopNextOutcome().multiplier;
			// The multiplier is truncated to long before scaling: prize 300 with multiplier 4
			// gives a payout of 1200.
			box.payout = (long)box.multiplier * prizeValue;

			// Stage-two misses are bare multipliers, not scaled by the bet.
			box.missedValues.Add((long)_balloonSet.PopNextOutcome().multiplier);
			box.missedValues.Add((long)_balloonSet.PopNextOutcome().multiplier);
			box.missedValues.Add((long)_balloonSet.PopNextOutcome().multiplier);
			box.missedValues.Add((long)_balloonSet.PopNextOutcome().multiplier);
		}
	}

	public class BalloonGameSet : WeightedList<MultiplierPrizeItem>
	{
		private int _currTier = 1;

		public BalloonGameSet() : base()
		{
		}

		protected override IEnumerable<MultiplierPrizeItem> CreateWeightedList()
		{
			var itemList = new List<MultiplierPrizeItem>();

			if (_currTier == 1)
			{
				itemList.Add(new MultiplierPrizeItem(1f, 25));
				itemList.Add(new MultiplierPrizeItem(2f, 30));
				itemList.Add(new MultiplierPrizeItem(3f, 20));
				itemList.Add(new MultiplierPrizeItem(4f, 15));
				itemList.Add(new MultiplierPrizeItem(5f, 10));
				return itemList;
			}
				
			if (_currTier == 2)
			{
				itemList.Add(new MultiplierPrizeItem(1f, 25));
				itemList.Add(new MultiplierPrizeItem(2f, 32));
				itemList.Add(new MultiplierPrizeItem(3f, 22));
				itemList.Add(new MultiplierPrizeItem(4f, 15));
				itemList.Add(new MultiplierPrizeItem(5f, 6));
				return itemList;
			}

			return itemList;
		}

		public void UpdateTier(int tier)
		{
			// Only tiers 1 and 2 are accepted; any other value leaves both the tier and the
			// current items unchanged.
			if (tier > 0 && tier < 3)
			{
				_currTier = tier;
				_items = new List<MultiplierPrizeItem>(CreateWeightedList());
			}
		}
	}
}
