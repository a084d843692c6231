/*
 * Holds Winners Rush settings: two readonly position limits for moving up or down a tier, and a
 * start rewards dictionary stored by reference in a public, reassignable field.
 */
using System.Collections.Generic;

namespace Raltero.Modules.WinnersRush
{
	public class WinnersRushConfiguration
	{
		public readonly int TierUpPositionLimit;
		public readonly int TierDownPositionLimit;

		public Dictionary<string, object> StartRewards;

		public WinnersRushConfiguration(int tierUpPositionLimit, int tierDownPositionLimit, Dictionary<string, object> startRewards)
		{
			TierUpPositionLimit = tierUpPositionLimit;
			TierDownPositionLimit = tierDownPositionLimit;
			StartRewards = startRewards;
		}
	}
}
