/*
 * Holds the path-finder map's inspector-set references and the paging state that
 * MetaPathFinderMapMediator fills in: screensToShow lists the reachable screens and
 * availableScreens their count. MoveToScreen lays out only those screens, putting the chosen one
 * at the origin and stacking the rest to the right.
 */
using System;
using Zenject;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace com.norvedor.videobingo.meta.hiddenobject
{
    public class MetaPathFinderMapView : ProgressionMapSceneView
    {
        public bool _ShowCollectibleCounter;
        public GameObject _CollectibleCounterObject;

        public Text _TxtCollectibleCount;
        public Slider _SliderCollectibleCount;

        public SkeletonAnimation npcAnimation;

        public MetaPathFinderAssetReferences assetManager;
        public MetaPathFinderRewardView _RewardDialog;

        public bool _ShowTLCCompletionEffect;
        public GameObject TLC_Completion_Text;
        public RectTransform celebrationParticlePos;

		public List<GameObject> screensToShow;
        public int availableScreens;

        public override bool InitView()
        {
            base.InitView();

            return true;
        }

        #region Collectible Count

        public void UpdateCollectibleCount(int count, int required)
		{
			// Shows count/required and sets the slider to their ratio: 3 and 5 give "3/5" and 0.6.
			_TxtCollectibleCount.text = string.Format("{0}/{1}", count, required);
            _SliderCollectibleCount.value = (float)((float)count/(float)required);
        }

        #endregion Collectible Count

		/// <summary>
		/// Only screensToShow are positioned: the chosen index goes to the origin, y and z
		/// included, and every other listed screen gets a running x offset of width plus 2000. With
		/// three 1000-wide screens and index 1 the x values are 3000, 0 and 6000.
		/// </summary>
		public override void MoveToScreen(int screenIndex)
        {
            var x = 0f;
            for (int i = 0; i < screensToShow.Count; i++)
            {
                var screen = screensToShow[i];
				if(i == screenIndex)
				{
					screen.transform.localPosition = Vector3.zero;
					continue;
				}
				
                var screenWidth = screen.GetComponent<RectTransform>().rect.width;
                x += screenWidth + 2000f;
                screen.transform.localPosition = new Vector3(x, screen.transform.localPosition.y, screen.transform.localPosition.z);
            }

            activeScreen = screenIndex;
        }

        public override void Cleanup()
        {
            try
            {
                // Errors are logged and swallowed; screensToShow is cleared and set to null after
                // the base cleanup.
                base.Cleanup();

                screensToShow.Clear();
                screensToShow = null;

                GC.Collect();
                Resources.UnloadUnusedAssets();
            }
            catch (Exception e)
            {
                VBLog.LogHandledException(new LogException("[MetaPathFinderMapView]: Cleanup: Error", e));
            }	
        }
    }
}
