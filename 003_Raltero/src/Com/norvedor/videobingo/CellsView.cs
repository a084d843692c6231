/*
 * Holds one card's CellView children in id order, plus the CollectibleCellView nodes that are
 * added for path-finder games, and resets and indexes them together.
 */
using System.Collections.Generic;
using UnityEngine;

namespace com.norvedor.videobingo
{
    [RequireComponent(typeof(CustomGrid))]
    public class CellsView : VBSceneView
    {
        private List<CellView> _cells;
        private List<CollectibleCellView> _collectibleNodes = new List<CollectibleCellView>();

        public List<CellView> Cells
        {
            get
            {
                return _cells;
            }
        }

        public List<CollectibleCellView> CollectibleCells
        {
            get
            {
                return _collectibleNodes;
            }
        }


        public override bool InitView()
        {
            base.InitView();
            _cells = new List<CellView>(Utility.GetComponentsInChildren<CellView>(this.gameObject, true));
            // Sorting uses CellView.CompareTo, so the indexer and Cells return cells by id.
            _cells.Sort();
            foreach(CellView cell in _cells)
            {
                cell.Init();
            }
            return true;
        }

        public override void Cleanup()
        {
            try
            {
                // The list is cleared only after base cleanup succeeds; an exception is logged
                // rather than propagated.
                base.Cleanup();
                _cells.Clear();
                _cells = null;
            }
            catch (System.Exception e)
            {
                VBLog.LogHandledException(new LogException("[CellsView]: Cleanup: Error", e));
            }
        }

        public void AddPathFinderComponents()
        {
            // Shuffled path-finder sprites are assigned one per node in id order from index 0, and
            // nodes beyond the sprite count keep their sprite. Daub images on the number cells are
            // then hidden.
            gameObject.AddComponent<PathFinderCellsView>();
            _collectibleNodes = new List<CollectibleCellView>(GetComponentsInChildren<CollectibleCellView>(true));
            _collectibleNodes.Sort();

            List<Sprite> collectibleSprites = ReferenceCache.instance.assetRefs.GetPathFinderCollectibles();
            collectibleSprites.Shuffle();

            for (int i = 0; i < collectibleSprites.Count; i++)
            {
                _collectibleNodes[i].collectibleImage.sprite = collectibleSprites[i];
            }

            foreach (CellView cell in _cells)
            {
                cell.daubImage.enabled = false;
            }
        }

        public override void ResetView(ResetViewVO vo)
        {
            base.ResetView(vo);
            foreach(CellView cell in _cells)
            {
                cell.ResetView(vo);
            }

            // The collectible list starts empty, so outside path-finder setup only the number
            // cells are reset.
            foreach(CollectibleCellView cell in _collectibleNodes)
            {
                cell.ResetView(vo);
            }
        }

        public CellView this[int index]
        {
            get { return _cells[index]; }
        }
    }
}
