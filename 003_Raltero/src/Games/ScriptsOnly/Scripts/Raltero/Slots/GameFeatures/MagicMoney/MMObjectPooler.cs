/*
 * Pre-builds a fixed pool of coin overlay objects, then hands them out and takes them back by
 * toggling their active state. Start must run before the scatter view requests objects, because
 * the list is created there.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Games.ScriptsOnly.Scripts.Raltero.Slots.GameFeatures.MagicMoney
{
    public class MMObjectPooler : MonoBehaviour
    {
        public List<GameObject> pooledObjects;
        private GameObject PoolContainer;

        public GameObject gamePrefab;
        public int PoolLimit;
        Transform parentTransform;
        /// <summary>
        /// Seed prizes shown on pooled objects until they are placed. The array is indexed by pool
        /// slot, so PoolLimit must not exceed its 17 entries.
        /// </summary>
        private long[] prizeArray =
        {
            200000,
            400000,
            300000,
            200000,
            600000,
            100000,
            200000,
            400000,
            300000,
            200000,
            600000,
            100000,
            800000,
            400000,
            200000,
            400000,
            300000
        };

        void Start()
        {
            parentTransform = gameObject.transform.parent;
            // The container is a sibling of this object under its parent and holds every idle
            // pooled object.
            PoolContainer = new GameObject();

            PoolContainer.name = "MMTile Pool";
            PoolContainer.transform.parent = parentTransform;
            pooledObjects = new List<GameObject>();
            for (int i = 0; i < PoolLimit; i++)
            {
                GameObject obj = Instantiate(gamePrefab);
                obj.transform.parent = PoolContainer.transform;

                var controller = obj.gameObject.GetComponentInParent<MMMagicSymbolController>();

                controller.SetColorToDefault();
                controller.SetPrizeValue(prizeArray[i]);
                controller.ActivateNumberBar();

                obj.SetActive(false);

                pooledObjects.Add(obj);

            }

        }

        /// <summary>
        /// Activates and returns the first object not active in the hierarchy, or returns null when
        /// all are active. An object under an inactive parent also counts as free.
        /// </summary>
        public GameObject GetPooledObject()
        {

            for (int i = 0; i < pooledObjects.Count; i++)
            {

                if (!pooledObjects[i].activeInHierarchy)
                {
                    pooledObjects[i].SetActive(true);

                    return pooledObjects[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Resets each active object's tint and zeroes its prize through DImSymbol(false), moves it
        /// back under the container and deactivates it. Inactive objects are left alone.
        /// </summary>
        public void RecollectAllinPool()
        {
            for (int i = 0; i < pooledObjects.Count; i++)
            {
                if (pooledObjects[i].activeInHierarchy)
                {
                    MMMagicSymbolController symbolController = pooledObjects[i].GetComponentInParent<MMMagicSymbolController>();
                    if (symbolController != null)
                    {
                        symbolController.ResetSymbol();
                        symbolController.DImSymbol(false);
                    }
                    pooledObjects[i].transform.parent = PoolContainer.transform;
                    pooledObjects[i].SetActive(false);
                }
            }
        }
    }
}
