/*
 * A view that forwards pointer clicks to the nearest click handler above it, but only after
 * InitView has run.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using Object = UnityEngine.Object;

namespace com.norvedor.videobingo
{
    public class ButtonMonoBehaviour : VBSceneView, IPointerClickHandler
    {

        private bool _isInitialized = false;

        public override bool InitView()
        {
            _isInitialized = true;
            return base.InitView();
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (_isInitialized)
            {
                // ExecuteHierarchy starts at the parent, so this object's own handler is not hit
                // again. Clicks that arrive before InitView are dropped.
                ExecuteEvents.ExecuteHierarchy<IPointerClickHandler>(transform.parent.gameObject, eventData, ExecuteEvents.pointerClickHandler);
            }
        }
    }
}
