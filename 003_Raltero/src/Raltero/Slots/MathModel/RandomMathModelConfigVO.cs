/*
 * Serializable settings. When bound, SlotsInitParser fills each listed reel grid with
 * NumberOfReels reels, each holding NumberOfSymbolsPerReel copies of RandomSymbolId.
 */
using System.Collections.Generic;

namespace Raltero.Slots.MathModel
{
	[System.Serializable]
	public class RandomMathModelConfigVO
	{
		public List<string> ReelGridIds;
		public string RandomSymbolId;
		public string RandomSymbolIdWithExclusions;
		public List<string> Exclusions;
		public int NumberOfReels;
		public int NumberOfSymbolsPerReel;
	}
}
