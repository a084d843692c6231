/*
 * Builds and clears the cells of one race track row. SpawnTrackCell first clears the old cells and
 * any coin, then instantiates the requested number of cell prefabs, cycling through
 * trackCellPrefabs, and wraps each one in a RaceTrackCell. At most one coin exists at a time,
 * because spawning a coin or showing award text destroys the previous coin. Reset and Cleanup
 * destroy the cells and unload unused assets.
 */
using System;
using System.Collections.Generic;
using com.first.common;
using Com.Rank.RALTERO.NetworkLog;
using SRF;
using UnityEngine;


namespace com.norvedor.videobingo.meta.race
{
    public class RaceTrackView : VBSceneView
    {
        public GameObject[] trackCellPrefabs;

        public List<RaceTrackCell> cells = new List<RaceTrackCell>();
        
        public int rowId;
        
        private RaceTrackCell raceTrackCell;
        private RectTransform rectTransform;

        private GameObject coinObj;

        public override bool InitView()
        {
            base.InitView();
            return true;
        }

        public void SpawnTrackCell(int column)
        {
            Reset();

            // Prefabs repeat by index modulo their count: with 3 prefabs and 5 columns the order
            // is 0, 1, 2, 0, 1. SetParent with worldPositionStays false keeps each prefab's local
            // layout under this transform.
            for (int i = 0; i < column; i++)
            {
                GameObject gameObj = Instantiate(trackCellPrefabs[i % trackCellPrefabs.Length], Vector3.zero,
                    Quaternion.identity);
                
                gameObj.transform.SetParent(transform, false);
                
                raceTrackCell = new RaceTrackCell();
                raceTrackCell.transform = gameObj.transform;
                cells.Add(raceTrackCell);
            }
        }

        /// <summary>
        /// Returns the cell at a 0-based index; callers holding 1-based columns subtract one first.
        /// </summary>
        public RaceTrackCell this[int index]
        {
            get { return (cells[index]); }
        }

        public void SpwanCoin(GameObject coin , int column)
        {
            DestroySpwanCoin();
            coinObj = Instantiate(coin, Vector3.zero, Quaternion.identity);
            coinObj.transform.SetParent(cells[column-1].transform, false);
        }

        public void ShowAwardText(GameObject prefabObj, string text, Transform parent)
        {
            // The floating text's Canvas goes on the UI sorting layer at order 4. The coin is
            // removed as the award is shown.
            Canvas canvas = CoinAnimator.ShowTextFloatEffect(prefabObj, parent, text, (float) 0.95).GetComponent<Canvas>();
            canvas.sortingLayerName = "UI";
            canvas.sortingOrder = 4;
            DestroySpwanCoin();
        }

        private void DestroySpwanCoin()
        {
            if (coinObj != null)
            {
                Destroy(coinObj);
                coinObj = null;
            }
        }

        /// <summary>
        /// Unity's Destroy takes effect later in the frame, but cells is cleared now, so the list
        /// is empty immediately after Reset.
        /// </summary>
        public void  Reset()
        {
            DestroySpwanCoin();
                
            for (int i = 0; i < cells.Count; i++)
            {
                Destroy(cells[i].transform.gameObject);
            }

            cells.Clear();
            Resources.UnloadUnusedAssets();
        }

        public override void Cleanup()
        {
            try
            {
                Reset();
                GC.Collect();
            }
            catch (Exception e)
            {
                VBLog.LogHandledException(new LogException("[RaceTrackView]: Cleanup: Error", e));
            }
            finally
            {
                base.Cleanup();
            }
        }
    }
}
