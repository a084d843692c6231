using UnityEngine;

using Raltero.Slots.Utils;

namespace Raltero.Slots.Rendering
{    
    // Holding helper script for altering render sorting of sprite renderables in Awake.
    // Usually needed for marking sprite to be applied on top or behind other sprites without manual setup.
    [ExecuteInEditMode]
    public class SortingLayer : MonoBehaviour
    {
        /// <summary>
        /// These values are applied in Start, and ExecuteInEditMode makes this happen in the editor
        /// as well.
        /// </summary>
        public int sortingLayerID;
        public int orderInLayer;
        /// <summary>
        /// includeChildren also passes the layer and order down to child renderers.
        /// </summary>
        public bool includeChildren;

        private void Start()
        {            
            GameObjectUtils.ChangeSortingLayer(gameObject, sortingLayerID, orderInLayer, includeChildren);
        }
    }

}
