/*
 * Widget placement settings for one container, filled by Init from a parsed JSON dictionary:
 * weight, position, enabled flag and the owning widget.
 */
using System;
using System.Collections.Generic;

namespace Frame.Widgets
{
  public interface IWidgetConfiguration
  {
    void Init(IDictionary<String, System.Object> parsedJsonObject, IWidget widget);
    String ContainerID { get; }
    int Weight { get; }
    int Position { get; }
    String WidgetObject { get; }
    IWidget Widget { get; }
    bool Enabled { get; }
  }
}
