using UnityEngine;

namespace com.norvedor.videobingo
{
    public class CommonReferenceCache : VBSceneMonoBehaviour
    {
        public CommonGameObjectRefs gameObjectRefs;
        /// <summary>
        /// Static instance of CommonReferenceCache which allows it to be
        /// accessed by the Reference Cache without any other scope.
        /// Usage: CommonReferenceCache.instance.gameObjectRefs
        /// </summary>
        public static CommonReferenceCache instance = null;

        void OnDestroy()
        {
            // This destroys only the CommonGameObjectRefs component, not its GameObject.
            GameObject.Destroy(gameObjectRefs);
            gameObjectRefs = null;
            Resources.UnloadUnusedAssets();
            instance = null;
        }

        private void Awake()
        {
            // Set in Awake so other scripts can reach the instance before Init runs; the last
            // object to wake wins.
            instance = this;
        }

        public override void Init()
        {
            instance = this;

            // Find this object in the scene during runtime and obtain a
            // reference to it.
            CommonGameObjectRefs[] refsList =
                GameObject.FindObjectsOfType<CommonGameObjectRefs>();

            // Exactly one CommonGameObjectRefs is expected; more than one is logged and thrown.
            if (refsList.Length > 1)
            {
                LogException logException =
                new LogException("[ReferenceCache]: More than one GameObjectRefs detected 1");
                VBLog.LogHandledException(logException);
                throw logException;
            }

            // With no CommonGameObjectRefs in the loaded scenes, this index throws
            // IndexOutOfRangeException.
            gameObjectRefs = refsList[0];
        }
    }
}
