/*
 * Publishes the most recently awakened or initialized ReferenceCache through the static instance,
 * giving other code a route to the scene's GameObjectRefs and AssetReference. On destroy it
 * destroys both referenced objects, clears instance only if it still points here, and then unloads
 * unused assets.
 */
using UnityEngine;

namespace com.norvedor.videobingo
{
    public class ReferenceCache : VBSceneMonoBehaviour
    {
        public static ReferenceCache instance;

        public GameObjectRefs gameObjectRefs;

        public AssetReference assetRefs;

        void OnDestroy()      
        {
            Destroy( gameObjectRefs );
            gameObjectRefs = null;

            Destroy( assetRefs );
            assetRefs = null;

            if (ReferenceCache.instance == this)
                ReferenceCache.instance = null;

            Resources.UnloadUnusedAssets();
        }

        void Awake()
        {
            instance = this;
        }

        public override void Init()
        {
            instance = this;
        }
    }
}
