/*
 * A UI button that hands pointer-down events to its parent instead of handling them itself.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace com.norvedor.videobingo
{
  public class ButtonExt : Button
  {

    /// <summary>
    /// Without base.OnPointerDown, the nearest IPointerDownHandler from the parent upward gets the
    /// event; a button with no parent throws.
    /// </summary>
    public override void OnPointerDown(PointerEventData eventData)
    {
      ExecuteEvents.ExecuteHierarchy<IPointerDownHandler>(transform.parent.gameObject, eventData, ExecuteEvents.pointerDownHandler);
    }

  }
}
