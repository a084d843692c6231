/*
 * Replaces two configured placeholder IDs with a random randomizable symbol, one drawing from all
 * of them and the other from those not in the config's exclusion list; both lists are built once
 * in the constructor.
 */
using System.Linq;
using Raltero.Slots.MathModel;
using Raltero.Slots.Symbols;
using UnityEngine;

namespace Raltero.Slots.Symbols
{
	public class RandomMathModelSymbolIDModifier : ISymbolIDModifier
	{
		private readonly string _randSymbol;
		private readonly System.Collections.Generic.List<GameSymbolId> _randList;
		private readonly string _randSymbolExcl;
		private readonly System.Collections.Generic.List<GameSymbolId> _randListExcl;
		
		public RandomMathModelSymbolIDModifier(RandomMathModelConfigVO config, GameSymbolsSet symbolsSet)
		{
			_randSymbol = config.RandomSymbolId;
			_randList = symbolsSet.Symbols.Where(x => x.IsRandomizable).ToList();

			// Random list with exclusions
			_randSymbolExcl = config.RandomSymbolIdWithExclusions;
			_randListExcl = _randList.Where(x => !config.Exclusions.Contains(x.Id)).ToList();
		}
		
		public string ModifySymbolID(string symbolId, int reelIndex)
		{
			if (symbolId == _randSymbol)
			{
				// Unity's integer Random.Range excludes the upper bound, so with 4 candidates it
				// returns 0 to 3; an empty list leaves the placeholder as is.
				return (_randList.Count > 0) ? _randList[Random.Range(0, _randList.Count)].Id : symbolId;
			}
			
			if (symbolId == _randSymbolExcl)
			{
				return _randListExcl.Count > 0 ? _randListExcl[Random.Range(0, _randListExcl.Count)].Id : symbolId;
			}

			return symbolId;
		}
	}
}
