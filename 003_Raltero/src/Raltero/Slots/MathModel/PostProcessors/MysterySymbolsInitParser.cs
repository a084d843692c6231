/*
 * Reads the mystery symbol tables for the base game and free spins from the init data, and
 * populates the reveal model once for each mode. Both keys must be present. If either is missing,
 * neither mode is populated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Games.SlotsProductionKit.ScriptsOnly.Scripts.Raltero.Slots.Parser;
using Raltero.Slots.GameFeatures.Mystery.Model;
using Raltero.Slots.GameStates;
using Zenject;

namespace Raltero.Slots.MathModel.PostProcessors
{
	public class MysterySymbolsInitParser : IInitParserPostprocessor
	{
		public const string MysteryBaseGame = "mystery_basegame";
		public const string MysteryFreeGame = "mystery_freegames";

		private readonly IMysteryRevealModel _mysteryRevealModel;

		public MysterySymbolsInitParser([InjectOptional] IMysteryRevealModel mysteryRevealModel)
		{
			_mysteryRevealModel = mysteryRevealModel;
		}

		public void Parse(Dictionary<string, object> data)
		{
			if (!data.ContainsKey(MysteryBaseGame) || !data.ContainsKey(MysteryFreeGame))
			{
				return;
			}
			
			// Each key maps to a list converted element by element with Convert.ToInt32, so {M:
			// [1, 2]} becomes M mapped to [1, 2]. The free-spins table below is handled the same
			// way.
			Dictionary<string, List<int>> mysteryBase = (data[MysteryBaseGame] as Dictionary<string, object>).ToDictionary(x => x.Key, x => (x.Value as List<object>).Select(listElement => Convert.ToInt32(listElement)).ToList());
			_mysteryRevealModel.Populate(mysteryBase, GameModeEnum.BASEGAME);
			
			Dictionary<string, List<int>> mysteryFreeSpin = (data[MysteryFreeGame] as Dictionary<string, object>).ToDictionary(x => x.Key, x => (x.Value as List<object>).Select(listElement => Convert.ToInt32(listElement)).ToList());
			_mysteryRevealModel.Populate(mysteryFreeSpin, GameModeEnum.FREESPINS);
		}
	}
}
