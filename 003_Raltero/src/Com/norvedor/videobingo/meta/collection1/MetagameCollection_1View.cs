/*
 * Root view of the collection screen that exposes its AssetContainer, initialises every child
 * scene view, and raises TestSignal from a button.
 */
using UnityEngine;
namespace com.norvedor.videobingo.meta.collection1
{
    public class MetagameCollection_1View : VBSceneView
    {
        [SerializeField] AssetContainer _assets;
        public AssetContainer AssetList => _assets;

        internal zenject.Signal TestSignal;

        public override bool InitView()
        {
            TestSignal = new zenject.Signal();
            InitChildViews(gameObject);
            return base.InitView();
        }
        /// <summary>
        /// GetComponentsInChildren also returns this object's own view, so it is skipped; inactive
        /// children are left out by default. One exception stops the loop, and only its message is
        /// logged.
        /// </summary>
        private void InitChildViews(GameObject go)
        {
            try
            {
                var uielements = go.GetComponentsInChildren<VBSceneView>();
                foreach (var uiElement in uielements)
                {
                    if (uiElement.gameObject == gameObject) continue;
                    uiElement.Init();
                }
            }
            catch (System.Exception e)
            {
                VBLog.LogHandledException(new System.Exception("[MetagameCollection_1View]: Exception : " + e.Message));
            }
        }

        public void OnButton(){
            TestSignal.Dispatch();
        }
    }
}
