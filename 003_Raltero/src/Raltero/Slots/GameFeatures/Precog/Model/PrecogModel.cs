/*
 * Chooses a precog for the current spin. SelectPrecog first keeps only the configs whose win-type
 * goals are met by the current win data and free spins. It then either checks an override name
 * against those configs, or makes two weighted picks: a win-type config with one roll, then a
 * precog from that config with the other. The result stays in SelectedPrecog for conditions to
 * read.
 */
using System.Collections.Generic;
using System.Linq;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.Reels.Utils;

namespace Raltero.Slots.GameFeatures.Precog.Model
{
	public class PrecogModel : IPrecogModel {
		public string SelectedPrecog { get; private set; }

		private List<PrecogConfigurationVO> _configs;
		
		private SymbolCombinationHelper _symbolCombinationHelper;
		private WinDataProvider _winDataProvider;
		private IFreeSpinsModel _freeSpinsModel;

		public PrecogModel(SymbolCombinationHelper symbolCombinationHelper, WinDataProvider winDataProvider, IFreeSpinsModel freeSpinsModel)
		{
			_symbolCombinationHelper = symbolCombinationHelper;
			_winDataProvider = winDataProvider;
			_freeSpinsModel = freeSpinsModel;
		}

		public void Configure(List<PrecogConfigurationVO> configs)
		{
			_configs = configs;
		}

		public string SelectPrecog(float winTypeDiceRoll, float precogDiceRoll, string precogOverride = "")
		{
			// Cleared on every call, so a call that picks nothing also erases the previous
			// selection.
			SelectedPrecog = null;
			// The result is null when there are no configs or when either roll is zero or below.
			if (_configs != null && winTypeDiceRoll > 0 && precogDiceRoll > 0)
			{
				var validConfigs = GetActiveWinTypeConfigs();
				
				if (!string.IsNullOrEmpty(precogOverride))
				{
					// An override is accepted only if some active config gives that name a
					// positive weight. Otherwise nothing is selected, and the weighted pick is not
					// tried.
					if (CheckOverridePrecogConditionsAreMet(validConfigs, precogOverride)) {
						SelectedPrecog = precogOverride;
					}
				}
				else if (validConfigs.Count > 0)
				{
					var winTypeSelected = GetWinTypeConfig(validConfigs, winTypeDiceRoll);
					if (winTypeSelected != null)
					{
						SelectedPrecog = GetPrecog(winTypeSelected, precogDiceRoll);
					}
				}
			}
			
			return SelectedPrecog;
		}

		private List<PrecogConfigurationVO> GetActiveWinTypeConfigs()
		{
			var result = new List<PrecogConfigurationVO>();
			// A null win line list counts as zero lines.
			var winLinesCount = _winDataProvider.GetWinLines() == null ? 0 : _winDataProvider.GetWinLineCount();
			var winAsMultiple = _winDataProvider.GetWinAsMultipleOfBet();
			var freespinsWon = _freeSpinsModel.FreeSpinsAwarded;
			foreach (var config in _configs)
			{
				var ok = HasAnySymbolCombinationOnReels(config.WinType.Combinations) && 
				         winAsMultiple >= config.WinType.MinTimesBet && 
				         winLinesCount >= config.WinType.MinPayLines && 
				         freespinsWon >= config.WinType.MinFreespinsWon;
				if (ok)
				{
					result.Add(config);
				}
			}

			return result;
		}

		private bool CheckOverridePrecogConditionsAreMet(List<PrecogConfigurationVO> configs, string precogOverride)
		{
			foreach (var config in configs)
			{
				foreach (var p in config.PrecogSelectionWeights)
				{
					if (p.Key.Equals(precogOverride) && p.Value > 0)
					{
						return true;
					}
				}
			}

			return false;
		}

		private bool HasAnySymbolCombinationOnReels(List<string> combinations)
		{
			// An empty combination list sets no symbol requirement and always passes.
			if (combinations.Count == 0)
			{
				return true;
			}
			foreach (var combination in combinations)
			{
				if (_symbolCombinationHelper.HasSymbolCombinationOnReels(combination, true))
				{
					return true;
				}
			}

			return false;
		}

		private PrecogConfigurationVO GetWinTypeConfig(List<PrecogConfigurationVO> configs, float selectedWeight)
		{
			// Each weight's share of the total is compared with the roll, and shares already
			// passed are subtracted from it. Example: weights 20 and 60 give shares 0.25 and 0.75.
			// A roll of 0.6 fails 0.25, drops to 0.35 and picks the second config. If all weights
			// are zero, every share is NaN and null is returned.
			float totalWeight = configs.Sum(x => x.WinTypeSelectionWeight);
			
			foreach (var config in configs)
			{
				if (selectedWeight < config.WinTypeSelectionWeight / totalWeight)
				{
					return config;
				}
				selectedWeight -= config.WinTypeSelectionWeight / totalWeight;
			}

			return null;
		}

		private string GetPrecog(PrecogConfigurationVO config, float selectedWeight)
		{
			// Same cumulative-share walk over the precog weights, in the dictionary's enumeration
			// order.
			float totalWeight = config.PrecogSelectionWeights.Sum(x => x.Value);

			foreach (var precog in config.PrecogSelectionWeights)
			{
				if (selectedWeight < precog.Value / totalWeight)
				{
					return precog.Key;
				}
				selectedWeight -= precog.Value / totalWeight;
			}

			return null;
		}
	}
}
