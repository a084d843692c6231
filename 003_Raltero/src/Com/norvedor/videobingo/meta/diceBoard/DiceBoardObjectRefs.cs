/*
 * Scene-level singleton that gives other code access to a few serialized scene objects. The first
 * instance to Awake claims Instance, and any later one only logs an error. OnDestroy clears
 * Instance. GetBucketObjectForType routes through the level info view's indexer to find a bucket
 * widget by tile type.
 */
using UnityEngine;

namespace com.norvedor.videobingo.meta.diceBoard
{
    public class DiceBoardObjectRefs : MonoBehaviour
    {
        [SerializeField] private GameObject bucketCoinSpawnMarker;
        [SerializeField] private GameObject TLCCompletePanel;

        public static DiceBoardObjectRefs Instance { get; private set; }

        [SerializeField] private DiceBoardLevelInfoView LevelInfoView;

        void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
            }
            else
            {
                Debug.LogError("DiceBoardObjectRefs Instance is already present in game memory. Cleanup required!");
            }
        }

        public GameObject GetBucketCoinSpwanMarker()
        {
            return bucketCoinSpawnMarker;
        }

        public GameObject GetTLCCompletePanel()
        {
            return TLCCompletePanel;
        }

        public GameObject GetBucketObjectForType(E_META_BOARD_TILE_TYPE type)
        {
            // Returns the bucket widget's GameObject for the given tile type, or null when no
            // level info view is assigned.
            if (LevelInfoView != null && LevelInfoView[type] != null)
            {
                return LevelInfoView[type].gameObject;
            }
            return null;
        }

        void OnDestroy()
        {
            Instance = null;
        }
    }
}
