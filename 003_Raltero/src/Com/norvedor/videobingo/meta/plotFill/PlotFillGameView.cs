/*
 * Root view of the plot-fill game. It exposes the loading screen, the reward dialog and the
 * serialized asset references, and InitView initialises the child scene views below it.
 */
using com.norvedor.videobingo.constants;
using UnityEngine;

using System;

namespace com.norvedor.videobingo.meta.plotFill
{
	public class PlotFillGameView : VBSceneView
	{
		public GameObject LevelLoadScreenObject;
		public PlotFillLevelRewardView RewardDialog;
	
        //-----------------------------------------------------------------------------
        // Cleanup and Destory
        //-----------------------------------------------------------------------------

        public override void Cleanup()
        {
            try
            {
                Resources.UnloadUnusedAssets();
            }
            catch (System.Exception e)
            {
                VBLog.LogHandledException(new LogException("[PlotFillGameView]: Cleanup: Error :", e));
            }
            finally
            {
                base.Cleanup();
            }
        }

        [SerializeField]
        private MetaPlotFillAssetReferences _assets;

        /// <summary>
        /// Read-only access to the references assigned in the inspector; the game mediator installs
        /// them as assetManager.References.
        /// </summary>
        internal MetaPlotFillAssetReferences AssetList
        {
            get
            {
                return _assets;
            }
        }

        public override bool InitView()
        {
            base.InitView();
            InitChildViews();
            return true;
        }

        private void InitChildViews()
        {
            // The try covers the whole loop, so if one child's Init throws, the error is logged
            // and the remaining children are left uninitialised.
            try
            {
                // GetComponentsInChildren also returns components on this GameObject, so the check
                // below skips this view rather than initialising it again.
                VBSceneView [] childViews = this.gameObject.GetComponentsInChildren<VBSceneView>();
                foreach (VBSceneView  childView in childViews)
                {
                    if (childView.gameObject != this.gameObject)
                    {
                        childView.Init();
                    }
                }
            }
            catch (Exception e)
            {
                Debug.LogError("[Exception][PlotFillGameView]: " + e);
            }
        }
    }
}
