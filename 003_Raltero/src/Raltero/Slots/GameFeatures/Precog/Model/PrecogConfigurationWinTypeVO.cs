using System.Collections.Generic;

namespace Raltero.Slots.GameFeatures.Precog.Model
{
	/// <summary>
	/// All minimums must be met together; an empty Combinations list counts as matched.
	/// </summary>
	public class PrecogConfigurationWinTypeVO
	{
		/// <summary>
		/// List of combinations to check.
		/// </summary>
		public List<string> Combinations { get; private set; }
		
		/// <summary>
		/// Minimum times bet goal.
		/// </summary>
		public int MinTimesBet { get; private set; }
		
		/// <summary>
		/// Minimum winlines goal, use WinLineCount of WinData.
		/// </summary>
		public int MinPayLines { get; private set; }
		
		/// <summary>
		/// Minimum freespins won goal, use FreespinsWon of FreespinsData.
		/// </summary>
		public int MinFreespinsWon { get; private set; }

		public PrecogConfigurationWinTypeVO(List<string> combinations, int minTimesBet, int minPayLines, int minFreespinsWon)
		{
			Combinations = combinations;
			MinTimesBet = minTimesBet;
			MinPayLines = minPayLines;
			MinFreespinsWon = minFreespinsWon;
		}
	}
}
