/*
 * Serializable list of per-symbol prefab and audio entries that converts into ID-keyed
 * dictionaries on demand. Each conversion walks the list again and returns a new dictionary.
 */
using System.Collections.Generic;
using Raltero.Slots.Tiles;
using UnityEngine;
using Raltero.Slots.Tiles.Factories.Exceptions;

namespace Raltero.Slots.Symbols
{
	[System.Serializable]
	public class SerializablePrefabsMap
	{
		[SerializeField]
		private List<SymbolPrefabSet> innerList = new List<SymbolPrefabSet>( );

		public List<SymbolPrefabSet> InnerList { get => innerList; }

		public Dictionary<string, GameObject> GetPrefabsMap()
		{
			var retVal = new Dictionary<string, GameObject>( );
			for (var i = 0; i < innerList.Count; i++) {
				// Entries with no prefab are skipped; a repeated ID makes Dictionary.Add throw
				// ArgumentException.
				if (innerList[i].HasPrefab) {
					retVal.Add(innerList[i].ID, innerList[i].Prefab);
				} 
			}
			return retVal;
		}

		public Dictionary<string, AudioClip> GetAudioMap()
		{
			var retVal = new Dictionary<string, AudioClip>( );
			for (var i = 0; i < innerList.Count; i++) {
				// Filtered on the prefab, not the clip, so the audio map has the same keys as the
				// prefab map and an entry without a clip maps to null.
				if (innerList[i].HasPrefab) {
					retVal.Add(innerList[i].ID, innerList[i].Audio);
				} 
			}
			return retVal;
		}
	}

	[System.Serializable]
	public class SymbolPrefabSet
	{
		[SerializeField]
		private GameObject prefab;
		[SerializeField]
		private AudioClip audio;
		[SerializeField]
		private string id;

		public GameObject Prefab { get => this.prefab; }
		public string ID { get => id; }
		public AudioClip Audio { get => audio; }
		public bool HasPrefab { get => prefab != null; }
		public bool HasAudio { get => audio != null; }

		public SymbolPrefabSet(string enumValue, GameObject prefab, AudioClip audio)
		{
			id = enumValue;
			this.prefab = prefab;
			this.audio = audio;
		}
	}
}
