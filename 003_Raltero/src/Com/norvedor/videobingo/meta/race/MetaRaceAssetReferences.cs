/*
 * Builds lookup tables for race prefabs and sprites from inspector-assigned lists, so other race
 * classes can fetch them by prefab name or integer id. Init must run before any getter, because
 * every getter reads a dictionary that Init creates. Each getter returns null for an unknown key
 * instead of throwing. OnDestroy empties and drops the tables, then asks Unity to unload assets
 * that nothing references any more.
 */
using System.Collections.Generic;
using UnityEngine;

namespace com.norvedor.videobingo.meta.race
{
	public class MetaRaceAssetReferences : MonoBehaviour
	{
		/// <summary>
		/// Keyed by each prefab's name in Init. Null entries are skipped, but two prefabs with the
		/// same name make Dictionary.Add throw.
		/// </summary>
		public List<GameObject> Prefabs;
		public MetaRaceSpriteMapping spriteMapping;

		private Dictionary<string, GameObject> _prefabMap;

		private Dictionary<int, Sprite> metaNPCSpriteMap;
		private Dictionary<int, Sprite> disableNPCSpriteMap;
		private Dictionary<int, Sprite> enableNPCSpriteMap;
		private Dictionary<int, Sprite> juiceSpriteMap;

		public void Init()
		{
			_prefabMap = new Dictionary<string, GameObject>(Prefabs.Count);
			foreach (var prefab in Prefabs)
			{
				if (prefab != null)
				{
					_prefabMap.Add(prefab.name, prefab);
				}
			}
			// Each npcInfo entry feeds three tables (meta, disabled and enabled sprite) under the
			// same id. A repeated id makes Add throw partway through Init, leaving the later
			// tables unbuilt.
			metaNPCSpriteMap = new Dictionary<int, Sprite>(spriteMapping.npcInfo.Length);
			foreach (var mapping in spriteMapping.npcInfo)
			{
				metaNPCSpriteMap.Add(mapping.id, mapping.metaNPCSprite);
			}
			disableNPCSpriteMap = new Dictionary<int, Sprite>(spriteMapping.npcInfo.Length);
			foreach (var mapping in spriteMapping.npcInfo)
			{
				disableNPCSpriteMap.Add(mapping.id, mapping.disableNPCSprite);
			}
			enableNPCSpriteMap = new Dictionary<int, Sprite>(spriteMapping.npcInfo.Length);
			foreach (var mapping in spriteMapping.npcInfo)
			{
				enableNPCSpriteMap.Add(mapping.id, mapping.enableNPCSprite);
			}
			juiceSpriteMap = new Dictionary<int, Sprite>(spriteMapping.juiceInfo.Length);
			foreach (var mapping in spriteMapping.juiceInfo)
			{
				juiceSpriteMap.Add(mapping.id, mapping.juiceSprite);
			}
		}

		public GameObject GetPrefabByName(string prefabName)
		{
			// A null name makes ContainsKey throw rather than return null.
			if (_prefabMap.ContainsKey(prefabName))
			{
				return _prefabMap[prefabName];
			}

			return null;
		}

		public Sprite GetMetaNPCSpriteById(int Id)
		{
			if (metaNPCSpriteMap.ContainsKey(Id))
			{
				return metaNPCSpriteMap[Id];
			}

			return null;
		}

		public Sprite GetDisableNPCSpriteById(int Id)
		{
			if (disableNPCSpriteMap.ContainsKey(Id))
			{
				return disableNPCSpriteMap[Id];
			}

			return null;
		}

		public Sprite GetEnableNPCSpriteById(int Id)
		{
			if (enableNPCSpriteMap.ContainsKey(Id))
			{
				return enableNPCSpriteMap[Id];
			}

			return null;
		}

		public Sprite GetCollectiblesSpriteById(int Id)
		{
			if (juiceSpriteMap.ContainsKey(Id))
			{
				return juiceSpriteMap[Id];
			}

			return null;
		}

		/// <summary>
		/// The tables are cleared first so they no longer hold the prefab and sprite references
		/// when UnloadUnusedAssets runs.
		/// </summary>
		private void OnDestroy()
		{
			Prefabs.Clear();
			Prefabs = null;
			metaNPCSpriteMap.Clear();
			metaNPCSpriteMap = null;
			disableNPCSpriteMap.Clear();
			disableNPCSpriteMap = null;
			enableNPCSpriteMap.Clear();
			enableNPCSpriteMap = null;
			juiceSpriteMap.Clear();
			juiceSpriteMap = null;
			Resources.UnloadUnusedAssets();
		}
	}
}
