/*
 * Turns the editor-filled prefab and sprite lists into lookups keyed by name. Init must run before
 * any Get call; ZombieGameMediator.OnInit calls it.
 */
using UnityEngine;
using System.Collections.Generic;

namespace com.norvedor.videobingo.meta.shooter
{
	public class MetagameShooterReferenceCache : MonoBehaviour
	{
		public List<GameObject> Prefabs;
		public List<Sprite> Sprites;

		private Dictionary<string, GameObject> _prefabMap;
		private Dictionary<string, Sprite> _spriteMap;

		public void Init()
		{
			// Keys are asset names, so two assets with the same name make Dictionary.Add throw and
			// stop Init.
			_prefabMap = new Dictionary<string, GameObject>(Prefabs.Count);

			foreach (var prefab in Prefabs)
			{
				_prefabMap.Add(prefab.name, prefab);
			}

			_spriteMap = new Dictionary<string, Sprite>(Sprites.Count);

			foreach (var sprite in Sprites)
			{
				_spriteMap.Add(sprite.name, sprite);
			}
		}

		public GameObject GetPrefabByName(string prefabName) 
		{
			if (_prefabMap.ContainsKey(prefabName))
			{
				return _prefabMap[prefabName];
			}

			// An unknown name is logged and then thrown as a LogException; null is never returned.
			var exception = new LogException(string.Format("[MetagameShooterReferenceCache]: Prefab with id {0} could not be found", prefabName));
			VBLog.LogHandledException(exception);
			throw exception;
		}
		
		public Sprite GetSpriteByName(string spr) 
		{
			if (_spriteMap.ContainsKey(spr))
			{
				return _spriteMap[spr];
			}

			var exception = new LogException(string.Format("[MetagameShooterReferenceCache]: Sprite with id {0} could not be found", spr));
			VBLog.LogHandledException(exception);
			throw exception;
		}
	}
}
