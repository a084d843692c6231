/*
 * Keeps the prefabs and the item sprite mapping assigned to this component. Init turns them into
 * lookup dictionaries: prefabs are keyed by their GameObject name, and sprites are keyed by item
 * type in a single variant and a group variant. Init must run before GetPrefabByName or
 * GetItemSpriteByType, because both read the dictionaries it builds. When a lookup misses, the
 * method logs a handled LogException and then throws that same exception. OnDestroy empties the
 * prefab list and both sprite maps, then asks Unity to unload assets that nothing references any
 * more.
 */
using System.Collections.Generic;
using UnityEngine;

namespace com.norvedor.videobingo.meta.plotFill
{
    public class MetaPlotFillAssetReferences : MonoBehaviour
    {
        public List<GameObject> Prefabs;
        public MetaPlotFillSpriteMapping SpriteMapping;
        private Dictionary<string, GameObject> _prefabMap;
        private Dictionary<E_META_ITEM_TYPE, Sprite> _singleItemSpriteMap;
        private Dictionary<E_META_ITEM_TYPE, Sprite> _groupItemSpriteMap;

        public void Init()
        {
            // Null list entries are skipped. Dictionary.Add throws if two prefabs share a name, so
            // every non-null prefab needs a unique name or Init fails partway through.
            _prefabMap = new Dictionary<string, GameObject>(Prefabs.Count);
            foreach (var prefab in Prefabs)
            {
                if (prefab != null)
                {
                    _prefabMap.Add(prefab.name, prefab);
                }
            }

            // Both sprite maps are built from the same PlotItems list, so they share one key set.
            // A repeated ItemName makes Add throw.
            _singleItemSpriteMap = new Dictionary<E_META_ITEM_TYPE, Sprite>(SpriteMapping.PlotItems.Count);
            foreach (var itemMap in SpriteMapping.PlotItems)
            {
                _singleItemSpriteMap.Add(itemMap.ItemName, itemMap.SingleSprite);
            }

            _groupItemSpriteMap = new Dictionary<E_META_ITEM_TYPE, Sprite>(SpriteMapping.PlotItems.Count);
            foreach (var itemMap in SpriteMapping.PlotItems)
            {
                _groupItemSpriteMap.Add(itemMap.ItemName, itemMap.GroupSprite);
            }
        }

        /// <summary>
        /// A name found in the map is returned directly. A missing name always ends in an exception
        /// that has already been logged.
        /// </summary>
        public GameObject GetPrefabByName(string prefabName)
        {
            if (_prefabMap.ContainsKey(prefabName))
                return _prefabMap[prefabName];

            var exception = new LogException(string.Format("[MetaPlotFillAssetReferences]: Prefab with id {0} could not be found", prefabName));
            VBLog.LogHandledException(exception);
            throw exception;
        }

        /// <summary>
        /// Only the map chosen by isGroupSprite is searched. A type that exists only in the other
        /// map still reaches the logged throw.
        /// </summary>
        public Sprite GetItemSpriteByType(E_META_ITEM_TYPE tileType, bool isGroupSprite)
        {
            if (isGroupSprite)
            {
                if (_groupItemSpriteMap.ContainsKey(tileType))
                    return _groupItemSpriteMap[tileType];
            }
            else
            {
                if (_singleItemSpriteMap.ContainsKey(tileType))
                    return _singleItemSpriteMap[tileType];
            }

            var exception = new LogException(string.Format("[MetaPlotFillAssetReferences]: Item Sprite with id {0} could not be found", tileType));
            VBLog.LogHandledException(exception);
            throw exception;
        }

        private void OnDestroy()
        {
            Prefabs.Clear();
            Prefabs = null;
            _singleItemSpriteMap.Clear();
            _singleItemSpriteMap = null;
            _groupItemSpriteMap.Clear();
            _groupItemSpriteMap = null;

            // This runs after the references are dropped, so the released prefabs and sprites can
            // be unloaded if nothing else holds them.
            Resources.UnloadUnusedAssets();
        }
    }
}
