/*
 * Serializable bundle of the symbol set, the per-set prefab maps and an optional pool parent
 * transform, passed as one constructor argument to the symbol installer.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Raltero.Slots.Symbols
{
	[System.Serializable]
	public class AvailableSymbolsConfigVO
	{
		[SerializeField]
		public GameSymbolsSet symbolsSet;
		[SerializeField]
		public List<GameSymbolPrefabMap> gamePrefabMaps;
		[SerializeField]
		public Transform tilesPoolContainer;

		public AvailableSymbolsConfigVO(GameSymbolsSet symbolsSet, List<GameSymbolPrefabMap> gamePrefabMaps, Transform tilesPoolContainer)
		{
			this.symbolsSet = symbolsSet;
			this.gamePrefabMaps = gamePrefabMaps;
			this.tilesPoolContainer = tilesPoolContainer;
		}
	}
}
