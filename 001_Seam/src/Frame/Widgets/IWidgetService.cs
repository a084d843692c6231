/*
 * Registry that links widgets and containers. Widgets and containers register and unregister,
 * configurations are looked up per container id, and RepaintContainersFor takes a widget type.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

namespace Frame.Widgets
{

  public interface IWidgetService
  {
    void RegisterWidget(IWidget widget);
    void RegisterContainer(IWidgetContainer container);
    void UnRegisterContainer(IWidgetContainer container);
    void RemoveWidget(IWidget widget);

    IList<IWidget> RegisteredWidgets { get; }

    IList<IWidgetConfiguration> GetRegisteredWidgets(string containerID);
    void RepaintContainersFor(Type widgetType);
  }
}
