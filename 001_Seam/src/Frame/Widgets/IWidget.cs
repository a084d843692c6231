/*
 * Widget contract covering which containers accept it, its configuration per container, an active
 * flag, and adding it to a container at an index with a finish callback.
 */
using UnityEngine;

namespace Frame.Widgets
{
  public interface IWidget
  {
    bool IsAvailableForContainer(string containerID);
    string[] AssociatedContainers { get; }
    IWidgetConfiguration GetConfiguration(string containerID);
    bool IsActive { get; }
    void AddToContainer(IWidgetContainer container,int index, System.Action OnFinishCallback);
  }

}
