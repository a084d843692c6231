/*
 * Places coins one at a time at a rotating set of spawn points, flies each along a curved iTween
 * path to flyTarget, and returns it to an inactive pool when it lands. SpawnCoins starts
 * SpawnCoinsCoroutine, which places a coin, waits, then calls FlyCoin; iTween's completion
 * callback BoomComplete hands the coin to StoreCoin. Two lists are shared: coins holds the current
 * batch and coinPool holds inactive coins that GetCoin reuses. CancelSpawn stops the coroutine by
 * name and recycles the batch.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Diamond {
    public class DRCoinSpawner : MonoBehaviour {
        [SerializeField] private float  timeBetweenSpawns = 0.4f;

        [SerializeField] private GameObject  coinPrefab;
        [SerializeField] private int  smallCoinAmount;
        [SerializeField] private int  normalCoinAmount;
        [SerializeField] private int  bigCoinAmount;
        [SerializeField] private int  hugeCoinAmount;
        [SerializeField] private Transform[] positionsToSpawn;
        [SerializeField] private Texture chipTexture;
        [SerializeField] private Light   coinLight;
        [SerializeField] private float   chipLightIntensity;
        private Material initialMaterial;
        
        public bool SpawnKinematic = true;
        /// <summary>
        /// Current batch; a coin stays here after it lands and is pooled, until ClearCoins empties
        /// the list.
        /// </summary>
        List <GameObject> coins = new List <GameObject> ();
        
        [SerializeField] private Transform flyTarget;
        [SerializeField] private float startCurve = .25f;
        [SerializeField] private float endCurve = .15f;
        [SerializeField] private float flyTime = 1;
        [SerializeField] private float spinRate = 1;

        public event System.Action CoinsSpawned;

        private bool doPooling = true;
        /// <summary>
        /// Used as a stack: StoreCoin pushes onto the end and GetCoin pops from the end.
        /// </summary>
        private List<GameObject> coinPool = new List<GameObject>();


        public enum Quantity {
            Small,
            Normal,
            Big,
            Huge,
            None
        }

        /// <summary>
        /// Small and any unmatched value use smallCoinAmount, and None gives 0. The coroutine is
        /// started by name so CancelSpawn can stop it by the same name.
        /// </summary>
        public void SpawnCoins ( Quantity quant) {
            int coinCount = smallCoinAmount;
            if ( quant == Quantity.Normal) {
                coinCount = normalCoinAmount;
            } else if ( quant == Quantity.Big) {
                coinCount = bigCoinAmount;
            } else if( quant == Quantity.Huge) {
                coinCount = hugeCoinAmount;
            } else if ( quant == Quantity.None) {
                coinCount = 0;
            }
            StartCoroutine ("SpawnCoinsCoroutine", coinCount);
        }

        public void SpawnCoins(int coinCount) {
            StartCoroutine("SpawnCoinsCoroutine", coinCount);
        }

        /// <summary>
        /// Coins that already landed and were pooled are skipped by StoreCoin's Contains check.
        /// </summary>
        public void ClearCoins() {
            for(int i = coins.Count - 1; i >= 0; --i) {
                StoreCoin(coins[i]);
            }
            coins.Clear();
        }

        public void CancelSpawn() {
            StopCoroutine("SpawnCoinsCoroutine");
            ClearCoins();
        }

        /// <summary>
        /// Returns the live list rather than a copy, so a later ClearCoins or spawn changes what
        /// the caller holds.
        /// </summary>
        public List<GameObject> TakeCoins() {
            return coins;
        }

        /// <summary>
        /// Each coin is placed at the world origin, and setting parent keeps that world position.
        /// With SpawnKinematic false, physics settings are left as they are, which for a reused
        /// coin means whatever it last had.
        /// </summary>
        public List<GameObject> GenerateCoins(int coinCount) {
            ClearCoins();
            for(int i = 0; i < coinCount; i++) {
                
                var coin = GetCoin(Vector3.zero);
                coin.transform.parent = transform;
                coins.Add(coin);
                if(SpawnKinematic) {
                    coin.GetComponent<Rigidbody>().isKinematic = true;
                    coin.GetComponent<Collider>().enabled = false;
                }
            }
            return coins;
        }

        public void DestroyCoin(GameObject coin) {
            StoreCoin(coin);
        }

        void  Update() { 
            if ( Input.GetKeyDown (KeyCode.A))
                SpawnCoins( 40);
        }

        /// <summary>
        /// The temporary instance only gives access to the prefab's shared material; changing
        /// sharedMaterial affects every renderer using it. The original is copied first so
        /// RevertCoinTexture can use it, and the instance is removed at once with DestroyImmediate.
        /// </summary>
        void ReplaceCoinTexture() {
            var newpCoin = Instantiate(coinPrefab);
            MeshRenderer render = newpCoin.GetComponentInChildren<MeshRenderer>();
            initialMaterial = new Material(render.sharedMaterial);
            render.sharedMaterial.SetTexture("_MainTex", chipTexture);
            render.sharedMaterial.SetTexture("_BumpMap", null);
            DestroyImmediate(newpCoin);
            
            if(coinLight != null) {
                coinLight.intensity = chipLightIntensity;
            }
        }

        void OnDestroy() {
            RevertCoinTexture();
        }

        private void OnApplicationQuit() {
            RevertCoinTexture();
        }

        void RevertCoinTexture() {
            var newpCoin = Instantiate(coinPrefab);
            var render = newpCoin.GetComponentInChildren<MeshRenderer>();
            render.sharedMaterial = initialMaterial;
            DestroyImmediate(newpCoin);
        }
 
        /// <summary>
        /// ClearCoins makes each run start from an empty batch. Spawn points are used round-robin:
        /// with 3 points, coins 0 to 4 go to points 0, 1, 2, 0, 1. Each coin waits
        /// timeBetweenSpawns at its point before it flies. With quantity 0 the loop is skipped and
        /// CoinsSpawned is raised inside the SpawnCoins call, because a coroutine's first step runs
        /// within StartCoroutine.
        /// </summary>
        IEnumerator SpawnCoinsCoroutine(int quantity) {
            ClearCoins();

            Transform holder = transform;
            WaitForSeconds wait = new WaitForSeconds(timeBetweenSpawns);
            int spawner = 0;
            for(int i = 0; i < quantity; ++i) {
                GameObject coin = GetCoin(positionsToSpawn[spawner].position);

                coin.transform.parent = holder;
                coins.Add(coin);

                ++spawner;
                if(spawner >= positionsToSpawn.Length) {
                    spawner = 0;
                }
                yield return wait;
                FlyCoin(coin);
            }
            // Raised right after the last coin launches, not when it lands; skipped when nothing
            // has subscribed.
            CoinsSpawned?.Invoke();
        }

        /// <summary>
        /// The path has four points: it starts one unit above the coin and ends at flyTarget. The
        /// inner points lie at 30% and 70% of the way, pushed left by dist*startCurve and right by
        /// dist*endCurve. For dist 10 with the defaults, that is 2.5 units left and 1.5 units
        /// right.
        /// </summary>
        void FlyCoin(GameObject go) {
            var audioPlayer = GetComponent<Raltero.Slots.Audio.AnimationDrivenAudioPlayer>();
            if (audioPlayer != null)
                audioPlayer.PlayAudioClip("SFX_HugeWin");
            
            Vector3[] path = new Vector3[4];
            path[0] = go.transform.position + Vector3.up;
            path[3] = flyTarget.position;

            float dist = Vector3.Distance(path[0], path[3]);
            path[1] = Vector3.Lerp(path[0], path[3], .3f) + Vector3.left * dist * startCurve;
            path[2] = Vector3.Lerp(path[0], path[3], .7f) + Vector3.right * dist * endCurve;
            
            // "BoomComplete" is found by name on this object and receives the coin itself.
            iTween.MoveTo(go, iTween.Hash("path", path, "time", flyTime, "easetype", iTween.EaseType.linear, "oncomplete", "BoomComplete", "oncompletetarget", this.gameObject, "oncompleteparams", go));
            // The looping spin runs until iTween.Stop in StoreCoin ends it.
            iTween.RotateBy(go, iTween.Hash("y", spinRate, "time", flyTime, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.loop));
        }

        void BoomComplete(GameObject go) {
            DestroyCoin(go);
        }

        GameObject GetCoin(Vector3 pos) {
            if(coinPool.Count == 0) {
                return Instantiate(coinPrefab, pos, Quaternion.identity);
            }
            var coin = coinPool[coinPool.Count-1];
            coinPool.RemoveAt(coinPool.Count-1);
            coin.transform.position = pos;
            coin.transform.rotation = Quaternion.identity;
            coin.SetActive(true);
            
            return coin;
        }

        /// <summary>
        /// The Contains check stops a coin from entering the pool twice, which would happen when a
        /// coin stored by BoomComplete is stored again by ClearCoins. Stopping its tweens keeps an
        /// inactive coin from moving.
        /// </summary>
        public void StoreCoin(GameObject coin) {
            if(doPooling)
            {
                if(!coinPool.Contains(coin))
                {
                    iTween.Stop(coin);
                    coin.transform.parent = gameObject.transform;
                    coin.SetActive(false);
                    coinPool.Add(coin);
                }
            }
            else
            {
                Destroy(coin);
            }
        }
    }
}
