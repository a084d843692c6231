/*
 * Exposes a bucket coin spawn marker, a TLC complete panel and the bucket views of the level info
 * view through a static Instance. The first instance to run Awake claims Instance. Any later
 * instance logs an error and stays alive without replacing it.
 */
using UnityEngine;

namespace com.norvedor.videobingo.meta.plotFill
{
    public class MetaPlotFillObjectRefs : MonoBehaviour
    {
        [SerializeField]
        private GameObject bucketCoinSpawnMarker;
        [SerializeField]
        private GameObject TLCCompletePanel;
        [SerializeField]
        private PlotFillLevelInfoView LevelInfoView;

        public static MetaPlotFillObjectRefs Instance { get; private set; }

        private void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
                return;
            }

            Debug.LogError("MetaPlotFillObjectRefs Instance is already present in game memory. Cleanup required!");
        }

        public GameObject GetBucketCoinSpwanMarker()
        {
            return this.bucketCoinSpawnMarker;
        }

        public GameObject GetTLCCompletePanel()
        {
            return this.TLCCompletePanel;
        }

        /// <summary>
        /// Returns null when no level info view is assigned or when it has no bucket view for the
        /// type.
        /// </summary>
        public GameObject GetBucketObjectForType(E_META_ITEM_TYPE type)
        {
            if (LevelInfoView != null && LevelInfoView[type] != null)
            {
                return LevelInfoView[type].gameObject;
            }

            return null;
        }

        private void OnDestroy()
        {
            // Instance is set to null whichever instance is being destroyed.
            Instance = null;
        }
    }
}
