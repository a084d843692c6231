/*
 * Shows one collection item as locked or unlocked by toggling two child objects. InitView starts
 * the item locked and Unlock swaps the two states.
 */
using UnityEngine;

namespace com.norvedor.videobingo.meta
{
    public class CollectionSceneView : VBSceneView
    {
        public GameObject disabledState;
        public GameObject enabledState;
        public int id;
        public string collectionName;

        public override bool InitView()
        {
            base.InitView();
            disabledState.SetActive(true);
            enabledState.SetActive(false);
            return true;
        }

        public void Unlock()
        {
            disabledState.SetActive(false);
            enabledState.SetActive(true);
        }
    }
}
