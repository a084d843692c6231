/*
 * Asset holding the array of game symbols, with a lookup by symbol ID built on first use.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Raltero.Slots.Symbols
{
	[CreateAssetMenu(fileName = "NewGameSymbolsSet", menuName = "Slot Production Kit/Game symbol set", order = 1)]
	public class GameSymbolsSet : ScriptableObject
	{
		[SerializeField]
		private GameSymbolId[] symbols;
		private Dictionary<string, GameSymbolId> symbolsMap;


		public GameSymbolsSet(GameSymbolId[] gameSymbolIds)
		{
			symbols = gameSymbolIds;
		}

		public GameSymbolId[] Symbols
		{
			get => this.symbols;
		}

		public Dictionary<string, GameSymbolId> SymbolsMap
		{
			get
			{
				// Built once and cached; later edits to the array are not seen, and two symbols
				// sharing an ID make ToDictionary throw.
				symbolsMap = symbolsMap ?? symbols.ToDictionary(x => x.Id, x => x);
				return symbolsMap;
			}
		}
	}
}
