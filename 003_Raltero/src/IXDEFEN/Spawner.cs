/*
 * Instantiates the prefab at this object's position and rotation and parents it to this object,
 * either on a direct Spawn call or on the next Update after doSpawn is set. When maxObjects is
 * zero or more, each instance is kept in a list, destroyed instances are pruned before every
 * count, and spawning stops at the cap. OnDisable can destroy the tracked instances. With a
 * negative maxObjects nothing is tracked or capped.
 */
using UnityEngine;
using System.Collections.Generic;
namespace IXDEFEN
{
    public class Spawner : MonoBehaviour
    {

        public GameObject prefab;
        public bool destroySpawnedObjectsOnDisable;
        /// <summary>
        /// Negative means unlimited and untracked. The list exists only if this was zero or more
        /// when Start ran.
        /// </summary>
        public int maxObjects = -1;
        /// <summary>
        /// Update clears the flag before spawning, so setting it once gives one Spawn call.
        /// </summary>
        public bool doSpawn = false;
        private Transform mRoot;
        private List<GameObject> instantiatedObjects;
        private void Start()
        {
            if ( maxObjects >= 0 )
                instantiatedObjects = new List<GameObject>();
            mRoot = this.transform;
        }

        private void Update()
        {
            if ( doSpawn )
            {
                doSpawn = false;
                Spawn();
            }
        }

        public void Spawn()
        {
            // Unity's overloaded equality makes this == null true for a destroyed component, so
            // such calls do nothing, as do calls on an inactive object.
            if ( this == null || !gameObject.activeInHierarchy )
                return;
            //remove null objects
            if ( maxObjects >= 0 )
            {
                // Destroyed instances compare equal to null, and removing them frees slots. For
                // example, with maxObjects 3 and one of three instances destroyed, one more spawn
                // is allowed.
                instantiatedObjects.RemoveAll( x => x == null );
                //if the max object have been reached, do not spawn any objects
                if ( instantiatedObjects.Count >= maxObjects )
                    return;
            }
            GameObject spawned = Instantiate( prefab, mRoot.position, mRoot.rotation );
            spawned.transform.parent = gameObject.transform;
            if ( maxObjects >= 0 )
                instantiatedObjects.Add( spawned );
        }

        public int GetSpawnObjectCount()
        {
            if ( maxObjects >= 0 )
                instantiatedObjects.RemoveAll( x => x == null );
            return instantiatedObjects != null ? instantiatedObjects.Count : 0;
        }

        /// <summary>
        /// Only tracked instances can be destroyed, so this needs maxObjects of zero or more as
        /// well as the flag.
        /// </summary>
        private void OnDisable()
        {
            if ( !destroySpawnedObjectsOnDisable )
                return;
            if ( maxObjects < 0 )
                return;
            if ( instantiatedObjects == null )
                return;
            int count = instantiatedObjects.Count;
            for ( int i = 0; i < count; i++ )
            {
                GameObject spawned = instantiatedObjects[i];
                if ( spawned != null )
                    Destroy( spawned );
            }
            instantiatedObjects.Clear();
        }

    }
}
