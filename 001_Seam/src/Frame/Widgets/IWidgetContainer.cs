/*
 * A container holding widgets under a transform, which can repaint them and be shown or hidden.
 */
using UnityEngine;
using System;

namespace Frame.Widgets
{
  public interface IWidgetContainer
  {
    String WidgetContainerID { get; }
    bool ContainsWidgets { get; }
    Transform ContainerTransform { get; }
    void RepaintWidgets();

    bool CanHide { get; }
    void Hide();
    void Show();
  }
}
