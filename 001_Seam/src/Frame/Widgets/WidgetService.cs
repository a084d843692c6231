/*
 * Central registry of widgets and widget containers. It tells a container which widget
 * configurations to show, sorted for layout, and repaints every registered container linked to a
 * given widget type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenject;


namespace Frame.Widgets
{
    public class WidgetService : IWidgetService
    {
        List<IWidget> _widgets ;
        List<IWidgetContainer> _containers;

        [Inject]
        public void Init()
        {
            // The lists are created here, so registration works only after injection has called
            // Init.
            _widgets = new List<IWidget>();
            _containers = new List<IWidgetContainer>();
        }

        public void RegisterWidget(IWidget widget)
        {
            _widgets.Add(widget);
        }
       
        public void RegisterContainer(IWidgetContainer container)
        {
            _containers.Add(container);
        }

        public void UnRegisterContainer(IWidgetContainer container)
        {
            _containers.Remove(container);
        }

        public void RemoveWidget(IWidget widget)
        {
            _widgets.Remove(widget);
        }

        public IList<IWidget> RegisteredWidgets
        {
            get { return _widgets; }
        }
        
        public IList<IWidgetConfiguration> GetRegisteredWidgets(string containerID)
        {
            List<IWidgetConfiguration> availableWidgets = new List<IWidgetConfiguration>();

            _widgets.FindAll((w) => w.IsAvailableForContainer(containerID))
                .ForEach((w) => availableWidgets.Add(w.GetConfiguration(containerID)));
            
            // Sorted by ascending Position, then descending Weight: A (position 1, weight 5), B
            // (position 1, weight 9) and C (position 2) come out as B, A, C.
            availableWidgets = availableWidgets.OrderBy(w => w.Position).ThenByDescending(w => w.Weight).ToList();
            return availableWidgets;
        }
        
        public void RepaintContainersFor(Type widgetType)
        {
            // Uses the first widget whose exact runtime type matches; First throws
            // InvalidOperationException when none is registered.
            string[] repaintContainers = _widgets.First(w=>w.GetType() == widgetType).AssociatedContainers.ToArray();

            _containers.Where(t => repaintContainers.Contains(t.WidgetContainerID)).ToList().ForEach(c => c.RepaintWidgets());
        }
    }
}
