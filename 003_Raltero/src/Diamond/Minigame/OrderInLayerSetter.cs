/*
 * Sets the sorting order of the assigned SortingGroup through a public method, and does nothing
 * when no target is set.
 */
using UnityEngine;
using UnityEngine.Rendering;

namespace Diamond.Minigame
{
    public class OrderInLayerSetter : MonoBehaviour
    {
        [SerializeField]
        SortingGroup target = null;

        public void SetOrderInLayer(int orderInLayer)
        {
            if (target != null)
            {
                target.sortingOrder = orderInLayer;
            }
        }
    }
}
