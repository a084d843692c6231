/*
 * Gives name-keyed access to prefabs, sprites and spine animations assigned in the inspector, and
 * holds a status message used by the map. Init must run before GetPrefabByName or GetSpriteByName
 * because it builds their dictionaries from the lists. Spine animations are searched linearly by
 * GameObject name instead. A missing prefab or sprite name is logged and then thrown as a
 * LogException, while a missing spine name returns null.
 */
using System.Collections.Generic;
using UnityEngine;

namespace com.norvedor.videobingo.meta.hiddenobject
{
    public class HiddenObjectReferenceCache : MonoBehaviour
    {
        public List<GameObject> Prefabs;
        public List<Sprite> Sprites;
        public List<SkeletonAnimation> spineAnim;

        private Dictionary<string, GameObject> _prefabMap;
        private Dictionary<string, Sprite> _spriteMap;

        public StatusMessage statusMessage;

        /// <summary>
        /// Clears and drops the lists and maps, then asks Unity to unload assets that are no longer
        /// referenced.
        /// </summary>
        private void OnDestroy()
        {
            Prefabs.Clear();
            Prefabs = null;
            Sprites.Clear();
            Sprites = null;
            spineAnim.Clear();
            spineAnim = null;

            _prefabMap.Clear();
            _prefabMap = null;
            _spriteMap.Clear();
            _spriteMap = null;

            Resources.UnloadUnusedAssets();
        }

        public void Init()
        {
            // Null prefab entries are skipped. Dictionary.Add throws on a duplicate key, so every
            // prefab name and every sprite name in the lists must be unique.
            _prefabMap = new Dictionary<string, GameObject>(Prefabs.Count);

            foreach (GameObject go in Prefabs)
            {
                if (go != null)
                {
                    _prefabMap.Add(go.name, go);
                }
            }

            _spriteMap = new Dictionary<string, Sprite>(Sprites.Count);

            foreach (Sprite s in Sprites)
            {
                _spriteMap.Add(s.name, s);
            }
        }

        /// <summary>
        /// Returns the first entry whose GameObject name matches exactly.
        /// </summary>
        public SkeletonAnimation GetSpineAnimByName(string name)
        {
            for (int i = 0; i < spineAnim.Count; ++i)
            {
                if (spineAnim[i].gameObject.name == name)
                {
                    return spineAnim[i];
                }
            }
            return null;
        }

        public GameObject GetPrefabByName(string prefabName)
        {
            if (_prefabMap.ContainsKey(prefabName))
            {
                GameObject r = _prefabMap[prefabName];
                return r;
            }
            else
            {
                // The exception is logged before it is thrown, so a failed lookup is recorded even
                // when a caller catches it.
                var e = new LogException(string.Format("[HiddenObjectReferenceCache]: Prefab with id {0} could not be found1", prefabName));
                VBLog.LogHandledException(e);
                throw e;
            }
        }

        public Sprite GetSpriteByName(string spr)
        {
            if (_spriteMap.ContainsKey(spr))
            {
                return _spriteMap[spr];
            }
            else
            {
                var e = new LogException(string.Format("[HiddenObjectReferenceCache]: Sprite with id {0} could not be found2", spr));
                VBLog.LogHandledException(e);
                throw e;
            }
        }
    }
}
