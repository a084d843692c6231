/*
 * A view that holds and can be assigned its widget container.
 */
using UnityEngine;

namespace Frame.Widgets
{
  public interface IWidgetView
  {
    IWidgetContainer Container { get; }
    void SetContainer(IWidgetContainer container);
  }

}
