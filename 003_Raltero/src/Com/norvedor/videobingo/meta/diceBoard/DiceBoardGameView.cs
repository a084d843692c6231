/*
 * Provides the dice board scene's board marker, loading screen, reward dialog and serialized asset
 * list, and holds the board instance that the game mediator creates and destroys. InitView
 * initialises nested scene views; Cleanup destroys the board and releases unused assets.
 */
using System;
using com.norvedor.framework;
using UnityEngine;

namespace com.norvedor.videobingo.meta.diceBoard {

    public class DiceBoardGameView : VBSceneView {

        public Transform BoardObjectMarker;
        public GameObject LevelLoadScreenObject;
        public DiceBoardLevelRewardView RewardDialog;

        [SerializeField]
        private MetaDiceBoardAssetReferences _assets;
        /// <summary>
        /// Read-only access to the serialized references; the game mediator assigns them to its
        /// asset manager.
        /// </summary>
        internal MetaDiceBoardAssetReferences AssetList {
            get {
                return _assets;
            }
        }

        public GameObject boardObject { get; set; }

        public override bool InitView() {
            base.InitView();
            InitChildViews();
            return true;
        }

        private void InitChildViews() {
            try {
                // GetComponentsInChildren also returns components on this object itself, so the
                // gameObject check keeps this view from re-initialising itself.
                VBSceneView[] childViews = gameObject.GetComponentsInChildren<VBSceneView>();
                for (int idx = 0; idx < childViews.Length; idx++) {
                    VBSceneView childView = childViews[idx] as VBSceneView;
                    if (childView.gameObject != gameObject) {
                        childView.Init();
                    }
                }
            }
            catch (Exception e) {
                Debug.LogError("[Exception][DiceBoardGameView]: " + e);
            }
        }

        public override void Cleanup() {
            try {
                UnityEngine.Object.Destroy(boardObject);
                boardObject = null;
                BoardObjectMarker = null;
                // Starts unloading assets that nothing references any longer, such as those of the
                // destroyed board.
                Resources.UnloadUnusedAssets();
            }
            catch (Exception e) {
                VBLog.LogHandledException(new LogException("[DiceBoardGameView]: Cleanup: Error : ", e));
            }
            finally {
                base.Cleanup();
            }
        }
    }
}
