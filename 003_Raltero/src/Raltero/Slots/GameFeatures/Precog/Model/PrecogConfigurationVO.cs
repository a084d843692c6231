using System.Collections.Generic;

namespace Raltero.Slots.GameFeatures.Precog.Model
{
	/// <summary>
	/// One entry pairs a win type with the weights used to pick a precog once that win type is
	/// chosen.
	/// </summary>
	public class PrecogConfigurationVO
	{
		/// <summary>
		/// Dictionary containing the differents precogs and the weight attribute to each selection. Ex: { Precog 1 | 20 }
		/// - 'Precog Name': Has to be one of the Precogs available.
		/// - 'Weight': The weight attribute to each selection.  
		/// </summary>
		public Dictionary<string, int> PrecogSelectionWeights { get; private set; }

		/// <summary>
		/// Value to of the weight attribute to compute the chance to trigger the WinType configuration.
		/// </summary>
		public int WinTypeSelectionWeight { get; private set; }
		
		/// <summary>
		/// Object containing all the possible win situations (combinations, times bet, pay lines, freespins won).
		/// </summary>
		public PrecogConfigurationWinTypeVO WinType { get; private set; }

		public PrecogConfigurationVO(Dictionary<string, int> precogSelectionWeights, int winTypeSelectionWeight, PrecogConfigurationWinTypeVO winType)
		{
			PrecogSelectionWeights = precogSelectionWeights;
			WinTypeSelectionWeight = winTypeSelectionWeight;
			WinType = winType;
		}
	}
}
