/*
 * MetaDiceBoardAssets holds the MetaDiceBoardAssetReferences component that others reach through
 * References. Init turns the serialized prefab and sprite lists into dictionaries; both lookups
 * log and throw on a miss, so Init must run before any lookup. LoadTileDataByLayoutId fills one
 * shared list with the tiles of matching layouts. DiceBoardTileDataList and
 * DiceBoardTileDataByIndex read that same list, so they reflect the most recent load.
 */
using System.Collections.Generic;
using UnityEngine;

namespace com.norvedor.videobingo.meta.diceBoard
{
    public class MetaDiceBoardAssets
    {
        public MetaDiceBoardAssetReferences References { get; set; }
    }

    public class MetaDiceBoardAssetReferences : MonoBehaviour
    {
        public GameObject BoardPrefab;
        public List<GameObject> Prefabs;
        public MetaDiceBoardSpriteMapping SpriteMapping;

        public DiceBoardLevelLayoutConfig metaGameDiceBoardLevelLayoutConfig;
        /// <summary>
        /// One list instance reused across loads, so callers holding it see it cleared and
        /// refilled.
        /// </summary>
        private List<DiceBoardTileData> metaGameDiceBoardTileData = new List<DiceBoardTileData>();

        private Dictionary<string, GameObject> _prefabMap;
        private Dictionary<E_META_BOARD_TILE_SPRITE_TYPE, Sprite> _itemSpriteMap;

        public void Init()
        {
            _prefabMap = new Dictionary<string, GameObject>(Prefabs.Count);
            foreach (var item in Prefabs)
            {
                // Null entries are skipped, while a duplicate prefab name makes Add throw
                // ArgumentException.
                if (item != null)
                {
                    _prefabMap.Add(item.name, item);
                }
            }
            _itemSpriteMap = new Dictionary<E_META_BOARD_TILE_SPRITE_TYPE, Sprite>(SpriteMapping.BoardItems.Count);
            foreach (var item in SpriteMapping.BoardItems)
            {
                // Each ItemName may appear once; a repeated one makes Add throw.
                _itemSpriteMap.Add(item.ItemName, item.ItemSprite);
            }
            metaGameDiceBoardTileData.Clear();
        }

        public GameObject GetPrefabByName(string prefabName)
        {
            // On a miss the exception is logged and then thrown, so callers get it as well.
            if (_prefabMap.ContainsKey(prefabName))
            {
                return _prefabMap[prefabName];
            }
            else
            {
                var ex = new LogException(string.Format("[MetaDiceBoardAssetReferences]: Prefab with id {0} could not be found", prefabName));
                VBLog.LogHandledException(ex);
                throw ex;
            }
        }

        public Sprite GetItemSpriteByType(E_META_BOARD_TILE_SPRITE_TYPE tileType)
        {
            if (_itemSpriteMap.ContainsKey(tileType))
            {
                return _itemSpriteMap[tileType];
            }
            else
            {
                var ex = new LogException(string.Format("[MetaDiceBoardAssetReferences]: Item Sprite with id {0} could not be found", tileType.ToString()));
                VBLog.LogHandledException(ex);
                throw ex;
            }
        }

        public List<DiceBoardTileData> LoadTileDataByLayoutId(int layoutId)
        {
            // Cleared first, so a previously returned list, being the same object, changes too.
            metaGameDiceBoardTileData.Clear();
            for (int i = 0; i < metaGameDiceBoardLevelLayoutConfig.levelLayoutData.Count; i++)
            {
                // Every layout entry with a matching id adds its tiles in config order; no match
                // leaves the list empty.
                if (metaGameDiceBoardLevelLayoutConfig.levelLayoutData[i].layoutId == layoutId)
                {
                    foreach (var item in metaGameDiceBoardLevelLayoutConfig.levelLayoutData[i].diceBoardTileData)
                    {
                        metaGameDiceBoardTileData.Add(item);
                    }
                }
            }
            return metaGameDiceBoardTileData;
        }

        public List<DiceBoardTileData> DiceBoardTileDataList()
        {
            return metaGameDiceBoardTileData;
        }

        public DiceBoardTileData DiceBoardTileDataByIndex(int count)
        {
            // Throws ArgumentOutOfRangeException for an index outside the last loaded tile list.
            return metaGameDiceBoardTileData[count];
        }

        void OnDestroy()
        {
            BoardPrefab = null;
            Prefabs.Clear();
            Prefabs = null;
            _itemSpriteMap.Clear();
            _itemSpriteMap = null;
            metaGameDiceBoardTileData.Clear();
            metaGameDiceBoardTileData = null;
            Resources.UnloadUnusedAssets();
        }

    }
}
