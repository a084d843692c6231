/*
 * Unity component that holds prefabs assigned in the inspector and serves them by GameObject name.
 * Init must run before any lookup, because it builds the name map from Prefabs.
 */
using System.Collections.Generic;
using UnityEngine;
using com.norvedor.videobingo.zenject;
using System;

namespace com.norvedor.videobingo.meta.hiddenobject
{
	public class MetaPathFinderAssetReferences : MonoBehaviour
	{
		public List<GameObject> Prefabs;
		public StatusMessage statusMessage;
		Dictionary<string, GameObject> _prefabMap;

		public void Init()
		{
			_prefabMap = new Dictionary<string, GameObject>(Prefabs.Count);

			foreach (var obj in Prefabs)
			{
				// Dictionary.Add throws if two prefabs share a name.
				_prefabMap.Add(obj.name, obj);
			}
		}

		/// <summary>
		/// A missing name is logged as a handled exception and then thrown, so callers get an
		/// exception rather than null.
		/// </summary>
		public GameObject GetPrefabByName(string prefabName)
		{
			if (_prefabMap.ContainsKey(prefabName))
			{
				return _prefabMap[prefabName];
			}

			LogException exp = new LogException(string.Format("[MetaPathFinderAssetReferences]: Prefab with id {0} could not be found", prefabName));
			VBLog.LogHandledException(exp);

			throw exp;
		}

		void OnDestroy()
		{
			if (_prefabMap != null)
			{
				_prefabMap.Clear();
				_prefabMap = null;
			}

			if (Prefabs != null)
			{
				Prefabs.Clear();
				Prefabs = null;
			}
		}
	}
}
