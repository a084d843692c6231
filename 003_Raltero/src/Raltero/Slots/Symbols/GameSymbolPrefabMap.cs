/*
 * Serializable pairing of a tile symbol set with its prefabs and audio clips, exposing both as
 * dictionaries keyed by symbol ID.
 */
using System;
using System.Collections.Generic;
using Raltero.Slots;
using Raltero.Slots.Tiles;
using Raltero.Slots.Tiles.Factories.Exceptions;
using Raltero.Slots.Utils;
using UnityEngine;

namespace Raltero.Slots.Symbols
{
	[Serializable]
	public class GameSymbolPrefabMap
	{
		[SerializeField]
		private TileSymbolSets id;
		[SerializeField]
		private SerializablePrefabsMap prefabs;

		//Properties

		public TileSymbolSets Id
		{
			get => id;
		}

		/// <summary>
		/// Builds a new dictionary on every read, so callers that look up repeatedly should keep
		/// the result.
		/// </summary>
		public Dictionary<string, GameObject> PrefabMap
		{
			get => prefabs.GetPrefabsMap();
		}

		public Dictionary<string, AudioClip> AudioMap
		{
			get => prefabs.GetAudioMap();
		}

		public GameSymbolPrefabMap(TileSymbolSets id, SerializablePrefabsMap prefabs)
		{
			this.prefabs = prefabs;
			this.id = id;
		}
	}
}
