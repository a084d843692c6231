/*
 * Keeps instantiated prefab copies under string identifiers and hands them out and takes them
 * back. Awake builds the dictionaries, creates the counts listed in the inspector, and starts a
 * coroutine that one frame later deactivates every object still marked free; objects created after
 * that are deactivated as they are made. GetAvailableInstanceOf hands out the first free instance
 * and creates a new one when none is free. ReclaimInstance marks an instance free again and parks
 * it under the manager. Each instance's state lives in _availability, keyed by the GameObject.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace com.norvedor.videobingo
{
    /// <summary>
    /// One inspector entry per identifier: the prefab and the number of copies Awake creates.
    /// </summary>
    [System.Serializable]
    class PoolObjectInfo
    {
        public string name;
        public GameObject prefab;
        public int count;
    }

    public class ObjectPoolManager : MonoBehaviour
    {
        [SerializeField] List<PoolObjectInfo> poolInfo;

        /// <summary>
        /// Identifier to every instance ever created for it, whether in use or free.
        /// </summary>
        Dictionary<string, List<GameObject>> _pool;

        /// <summary>
        /// true means free to hand out and false means in use; AddNew gives every instance it
        /// creates an entry.
        /// </summary>
        Dictionary<GameObject, bool> _availability;

        Dictionary<string, GameObject> _prefabs;

        /// <summary>
        /// Before ResetAll finishes, new instances stay active and rely on that pass to deactivate
        /// them; afterwards AddNew deactivates each one itself.
        /// </summary>
        bool _resetDone;

        private const string COROUTINES_MANAGER_NAME = "com.norvedor.videobingo.ObjectPoolManager";
        
        void Awake()
        {
            // Must run first, because PoolObject writes into the dictionaries that Init creates.
            Init();
            
            foreach (PoolObjectInfo info in poolInfo)
            {
                PoolObject(info.name, info.prefab, info.count);
            }

            // Started through CoroutineManager under a fixed name; OnDestroy removes the manager
            // by that same name.
            CoroutineManager.StartCoroutine( COROUTINES_MANAGER_NAME, ResetAll() );
        }
        
        void OnDestroy()
        {
            CoroutineManager.RemoveManager( COROUTINES_MANAGER_NAME );
        }

        public void Init()
        {
            _pool = new Dictionary<string, List<GameObject>>();
            _availability = new Dictionary<GameObject, bool>();
            _prefabs = new Dictionary<string, GameObject>();
        }

        IEnumerator ResetAll()
        {
            // The one-frame wait means any instance taken during the first frame stays active,
            // since its flag is already false.
            yield return null;
            foreach (KeyValuePair<string, List<GameObject>> pair in _pool)
            {
                foreach (GameObject go in pair.Value)
                {
                    if (_availability[go])
                    {
                        go.SetActive(false);
                    }
                }
            }
            _resetDone = true;
        }

        /// <summary>
        /// For a repeated identifier the first prefab stays the one used for later growth, but the
        /// copies are made from the prefab passed now; calling twice with 5 gives ten instances.
        /// </summary>
        public void PoolObject(string identifier, GameObject prefab, int startingCount = 5)
        {
            //Check if this mapping already exists
            if (!_pool.ContainsKey( identifier ))
            {
                _pool[identifier] = new List<GameObject>();
                _prefabs[identifier] = prefab;
            }

            //Create number of gameobjects specified by starting count
            for (int i = 0; i < startingCount; ++i)
            {
                AddNew(identifier, prefab);
            }
        }

        /// <summary>
        /// Scans in creation order and logs each busy instance it passes. A null or unknown
        /// identifier is logged as a handled exception and returns null. Example: with all 5
        /// instances in use, a sixth is made, marked in use and returned, so the pool grows by one.
        /// </summary>
        public GameObject GetAvailableInstanceOf(string identifier)
        {
            if (identifier != null && _pool.ContainsKey( identifier ))
            {
                // see if we have anything available in our pool
                List<GameObject> pool = _pool[identifier];
                foreach (GameObject gObj in pool)
                {
                    //Check if available and reclaim object
                    if (_availability.ContainsKey( gObj ))
                    {
                        if (_availability[gObj] == true)
                        {
                            _availability[gObj] = false;

                            gObj.SetActive( true );
                            return gObj;
                        }
                    }

                    Debug.Log( "ObjectPoolManager: GetAvailableInstanceOf( " + identifier + " )... _availability = " + (_availability.ContainsKey( gObj ) ? _availability[gObj].ToString() : "false") );
                }

                // we don't have any available, so lets make a new one
                GameObject newPrefab = _prefabs[identifier];
                GameObject newInstance = AddNew(identifier, newPrefab);

                // update the availability of that new item to false
                _availability[newInstance] = false;

                // enable the new instance
                newInstance.SetActive( true );
                return newInstance;

            }

            VBLog.LogHandledException(new System.Exception("[WARNING][ObjectPoolManager]: Gameobject with id: " + identifier + " not found"));
            return null;
        }

        /// <summary>
        /// Counts every instance, free or in use; an unknown identifier throws
        /// KeyNotFoundException.
        /// </summary>
        public int GetCurrentCountOfMaxPooledObjOfType(string identifier)
        {
            return _pool[identifier].Count;
        }

        /// <summary>
        /// Example: 6 instances with 2 free gives 4; an unknown identifier throws.
        /// </summary>
        public int GetCountOfCurrentObjInUseOfType(string identifier)
        {
            int count = 0;
            foreach (GameObject gObj in _pool[identifier])
            {
                
                count += _availability[gObj] == true ? 0 : 1;
            }

            return count;
        }

        /// <summary>
        /// An object this pool did not create is ignored; reclaiming the same object twice just
        /// sets its flag again.
        /// </summary>
        public void ReclaimInstance(GameObject obj)
        {
            if (_availability.ContainsKey( obj ))
            {
                // update our available dictionary
                _availability[obj] = true;

                // reset the parent & position
                obj.transform.parent = this.transform;
                obj.transform.localPosition = Vector3.zero;

                // disable it
                obj.SetActive( false );
            }
        }

        /// <summary>
        /// New instances are marked free; GetAvailableInstanceOf sets the flag back to false when
        /// it needs one right away.
        /// </summary>
        GameObject AddNew(string identifier, GameObject prefab)
        {
            // create a new instance of the prefab
            GameObject newInstance = Instantiate( prefab, new Vector3( 0, -1000, 0 ), Quaternion.identity );

            // add to our pool
            _pool[identifier].Add( newInstance );

            // update the availability
            _availability[newInstance] = true;

            // manage the parent & position
            newInstance.transform.parent = this.transform;
            newInstance.transform.localPosition = Vector3.zero;

            if (_resetDone)
            {
                newInstance.SetActive( false );
            }

            // return the new instance
            return newInstance;
        }
    }
}
