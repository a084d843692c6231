/*
 * Provides the board layouts, one GameObject per board id, along with the character's Spine
 * animation and its current and saved animation types. InitItemViews activates layout BoardId and
 * lists its tiles in TileID order, and the indexer maps 1-based tile IDs onto that list.
 * UnloadBoard and InitView deactivate every layout.
 */
using System;
using System.Collections.Generic;
using com.norvedor.framework;
using UnityEngine;

namespace com.norvedor.videobingo.meta.diceBoard {
    public class DiceBoardLayoutView : VBView {

        public int BoardId { get; set; }

        public List<DiceBoardTileView> TileViews { get; set; }

        public SkeletonAnimation NPCAnim;

        public AnimType curAnimtype { get; set; }

        /// <summary>
        /// Holds the pose to restore after a celebration ends.
        /// </summary>
        public AnimType prevAnimtype { get; set; }

        /// <summary>
        /// Indexed by BoardId - 1, so board 1 is element 0.
        /// </summary>
        public List<GameObject> BoardLevelObjects;

        public override bool InitView() {
            base.InitView();
            InitSceneViews();
            // Every layout starts inactive until a board is loaded.
            ResetData();
            return true;
        }

        public void InitItemViews() {

            BoardLevelObjects[BoardId - 1].SetActive(true);
            TileViews = new List<DiceBoardTileView>();
            // Passing true also finds tiles under inactive children.
            DiceBoardTileView[] views = BoardLevelObjects[BoardId - 1].GetComponentsInChildren<DiceBoardTileView>(true);
            for (int index = 0; index < views.Length; ++index) {
                // The list follows TileID order, not hierarchy order: children with IDs 3, 1, 2
                // give 1, 2, 3. Find returns null if no tile has that ID. The reset uses hierarchy
                // order, which still resets each view once.
                TileViews.Add(Array.Find(views, p => p.TileID == (index + 1)));
                views[index].ResetItem();
            }
        }

        private void InitSceneViews() {
            try {
                VBSceneView[] childViews = gameObject.GetComponentsInChildren<VBSceneView>();
                for (int idx = 0; idx < childViews.Length; idx++) {
                    VBSceneView childView = childViews[idx] as VBSceneView;
                    if (childView.gameObject != gameObject) {
                        childView.Init();
                    }
                }
            }
            catch (Exception e) {
                Debug.LogError("[Exception][DiceBoardLayoutView]: " + e);
            }
        }

        public DiceBoardTileView this[int index] {
            get {
                // view[1] returns TileViews[0]; view[0] throws ArgumentOutOfRangeException.
                return TileViews[index - 1];
            }
        }

        public void UnloadBoard() {
            ResetData();
            if (TileViews != null) {
                // Null is checked because Cleanup sets TileViews to null.
                TileViews.Clear();
            }
        }

        private void ResetData() {
            for (int i = 0; i < BoardLevelObjects.Count; ++i) {
                BoardLevelObjects[i].SetActive(false);
            }
        }

        public override void Cleanup() {
            try {
                TileViews = null;
                Resources.UnloadUnusedAssets();
            }
            catch (Exception e) {
                VBLog.LogHandledException(new LogException("[DiceBoardLayoutView]: Cleanup: Error : ", e));
            }
            finally {
                base.Cleanup();
            }
        }
    }
}
