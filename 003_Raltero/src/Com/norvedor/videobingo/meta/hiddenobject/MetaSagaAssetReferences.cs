/*
 * Holds the prefab and sprite lists assigned on this component and, once Init has run, looks them
 * up: prefabs by GameObject name and node-complete sprites by a 1-based id. GetPrefabByName and
 * GetNodeCompleteSpriteById read maps that are only built in Init, so Init must be called first.
 * OnDestroy clears and drops both maps and the prefab list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.norvedor.videobingo.meta.hiddenobject
{
    public class MetaSagaAssetReferences : MonoBehaviour
    {
        #region Properties
        public List<GameObject> Prefabs;
        public List<Sprite> giftsSprite;
        public List<Sprite> nodeCompleteSprites;
        /// <summary>
        /// Built in Init from nodeCompleteSprites, keyed from 1 upward.
        /// </summary>
        private Dictionary<int, Sprite> metaCompleteSpriteMap;
        #endregion

        #region Private Fields
        private Dictionary<string, GameObject> _prefabMap;
        #endregion

        /// <summary>
        /// Initialize the asset references
        /// </summary>
        public void Init()
        {
            this._prefabMap = new Dictionary<string, GameObject>(this.Prefabs.Count);

            foreach (GameObject p in Prefabs)
            {
                // Keys are GameObject names, so two prefabs with the same name make Add throw and
                // stop Init before the sprite map is built.
                _prefabMap.Add(p.name, p);
            }

            metaCompleteSpriteMap = new Dictionary<int, Sprite>(nodeCompleteSprites.Count);
            for(int i = 0; i < nodeCompleteSprites.Count; i++)
            {
                // Keys start at 1: nodeCompleteSprites[0] is stored under id 1, so id 0 finds
                // nothing.
                metaCompleteSpriteMap.Add((i + 1), nodeCompleteSprites[i]);
            }
        }

        /// <summary>
        /// Get a prefab by name
        /// </summary>
        public GameObject GetPrefabByName(string prefabName)
        {
            if(_prefabMap.ContainsKey(prefabName))
            {
                return _prefabMap[prefabName];
            }

            // An unknown name is logged and then thrown, so callers get an exception, not null.
            var exc = new LogException(string.Format("[MetaSagaAssetReferences]: Prefab with id {0} could not be found", prefabName));
            VBLog.LogHandledException(exc);
            throw exc;
        }

        public Sprite GetGiftSpriteByIndex(int index)
        {
            // An index at or past the end returns null; a negative index reaches the list indexer,
            // which throws.
            if (giftsSprite.Count > index)
            {
                return giftsSprite[index];
            }
            else return null;
            
        }

        public Sprite GetNodeCompleteSpriteById(int id)
        {
            // Ids outside 1..nodeCompleteSprites.Count return null.
            if (metaCompleteSpriteMap.ContainsKey(id))
            {
                return metaCompleteSpriteMap[id];
            }
            else return null;
        }

        private void OnDestroy()
        {
            if(this._prefabMap != null)
            {
                this._prefabMap.Clear();
                this._prefabMap = null;
            }

            if (this.Prefabs != null)
            {
                this.Prefabs.Clear();
                this.Prefabs = null;
            }

            if(this.metaCompleteSpriteMap != null)
            {
                this.metaCompleteSpriteMap.Clear();
                this.metaCompleteSpriteMap = null;
            }
        }
    }
}
