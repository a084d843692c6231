/*
 * Turns the precog list in the init data into configuration objects, one per entry and in the same
 * order. It hands the whole list to the precog model in a single Configure call. The precog key
 * must be present, and so must winType, combinations, minTimesBet, minPayLines,
 * precogSelectionWeights and winTypeSelectionWeight in each entry, because they are read by
 * indexer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Games.SlotsProductionKit.ScriptsOnly.Scripts.Raltero.Slots.Parser;
using Raltero.Slots.GameFeatures.Precog.Model;

namespace Raltero.Slots.MathModel.PostProcessors
{
	public class PrecogInitParser : IInitParserPostprocessor
	{
		public const string Precog = "precog";
		public const string Wintype = "winType";
		public const string Combinations = "combinations";
		public const string Mintimesbet = "minTimesBet";
		public const string Minpaylines = "minPayLines";
		public const string MinFreespinsWon = "minFreespinsWon";
		public const string Precogselectionweights = "precogSelectionWeights";
		public const string Wintypeselectionweight = "winTypeSelectionWeight";

		private readonly IPrecogModel _precogModel;

		public PrecogInitParser(IPrecogModel precogModel)
		{
			_precogModel = precogModel;
		}

		public void Parse(Dictionary<string, object> data)
		{
			var precogConfigurationVOList = (data[Precog] as List<object >)
				.Cast<Dictionary<string, object>>()
				.Select(configData =>
				{
					{
						var winType = configData[Wintype] as Dictionary<string, object>;
						// Every combination must be a string for the Cast to succeed.
						var combinations = (winType[Combinations] as List<object>).Cast<string>().ToList();
						var mintimesbet = Convert.ToInt32(winType[Mintimesbet]);
						var minpaylines = Convert.ToInt32(winType[Minpaylines]);
						// minFreespinsWon is optional and defaults to 0 when it is absent.
						var minFreeSpins = 0;
						if (winType.ContainsKey(MinFreespinsWon))
						{
							minFreeSpins = Convert.ToInt32(winType[MinFreespinsWon]);
						}
						var precogConWinType = new PrecogConfigurationWinTypeVO(combinations, mintimesbet, minpaylines, minFreeSpins);

						// Each selection weight value is converted to int and keeps its key from
						// the data, so {a: 3} becomes a mapped to 3.
						Dictionary<string, int> precogselectionweights = (configData[Precogselectionweights] as Dictionary<string, object>)
							.ToDictionary(key => key.Key, value => Convert.ToInt32(value.Value));
						
						int wintypeselectionweight = Convert.ToInt32(configData[Wintypeselectionweight]);
						var precogConVO = new PrecogConfigurationVO(precogselectionweights, wintypeselectionweight, precogConWinType);
						return precogConVO;
					}
				}).ToList();
			_precogModel.Configure(precogConfigurationVOList);
		}
	}
}
