/*
 * Keeps a GameObject's sorting order tied to a root transform's height, so lower objects get a
 * higher order. The behaviour also runs in the editor.
 */
using Raltero.Slots.Utils;
using UnityEngine;

namespace Raltero.Slots.ChristmasMagic
{
    [ExecuteInEditMode]
    public class SortingOrderByYPosition : MonoBehaviour
    {
        #region Public Fields

        public int sortingLayerID;
        public Transform rootTransform;
        public int orderInLayer;
        public bool includeChildren;
        public int orderInLayerOffset = 4;

        #endregion Public Fields


        #region Private Methods

        private void Start()
        {
            // Applies the base order once. Without a root transform the order stays at this value.
            GameObjectUtils.ChangeSortingLayer(gameObject, sortingLayerID, orderInLayer, includeChildren);
        }

        private void Update()
        {
            if (rootTransform)
            {
                float yPosition = rootTransform.position.y;
                // Example: an order of 10, an offset of 4 and y = 2.7 floor to 2, giving 12; y =
                // -0.5 floors to -1, giving 15.
                int order = orderInLayer + orderInLayerOffset - Mathf.FloorToInt(yPosition);
                GameObjectUtils.ChangeSortingLayer(gameObject, sortingLayerID, order, includeChildren);
            }
        }

        #endregion Private Methods
    }
}
