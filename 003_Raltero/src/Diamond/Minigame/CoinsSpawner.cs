/*
 * Spawns a configurable number of coin prefabs at random points inside a box centred on this
 * object, once, after a delay counted from Start. Each coin is parented to the spawner and moved
 * onto the spawner's layer together with all its children. Each coin can also get a random
 * rotation, and the box is drawn as a yellow wire gizmo in the editor.
 */
using System.Collections;
using UnityEngine;

namespace Diamond.Minigame
{
    public class CoinsSpawner : MonoBehaviour
    {
        public Vector3 area = Vector3.one;
        public int quantity = 1;
        public GameObject coinPrefab = null;
        public bool randomRotation = true;
        public float spawnDelay = 1f;

        private void Start()
        {
            StartCoroutine(SpawnAfterDelay());
        }

        private IEnumerator SpawnAfterDelay()
        {
            yield return new WaitForSeconds(spawnDelay);
            SpawnCoins();
        }

        private void SpawnCoins()
        {
            // The area holds full sizes, so half is taken on each side. An area of (2,1,2) at the
            // origin gives x and z from -1 to 1 and y from -0.5 to 0.5.
            Vector3 areaMin = transform.position - area * 0.5f;
            Vector3 areaMax = transform.position + area * 0.5f;

            for (int i = 0; i < quantity; i++)
            {
                GameObject newCoinGO = GameObject.Instantiate(coinPrefab, this.transform);
                SetLayer(newCoinGO, gameObject.layer);
                newCoinGO.transform.position = new Vector3(UnityEngine.Random.Range(areaMin.x, areaMax.x), UnityEngine.Random.Range(areaMin.y, areaMax.y), UnityEngine.Random.Range(areaMin.z, areaMax.z));

                if (randomRotation)
                {
                    newCoinGO.transform.localRotation = Quaternion.Euler(new Vector3(Random.Range(0, 360), Random.Range(0, 360), Random.Range(0, 360)));
                }
            }
        }

        void OnDrawGizmos()
        {
            Gizmos.color = Color.yellow;
            Gizmos.DrawWireCube(transform.position, area);
        }

        private void SetLayer(GameObject gameObject, int layer)
        {
            gameObject.layer = layer;
            foreach (Transform child in gameObject.transform)
            {
                SetLayer(child.gameObject, layer);
            }
        }
    }
}
