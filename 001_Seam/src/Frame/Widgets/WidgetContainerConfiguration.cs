/*
 * Three container layouts built on the base repaint cycle: one lists every available widget in
 * service order, one puts copies of a separator between them, and one fills a fixed number of
 * slots chosen by each configuration's Position.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Frame.Widgets
{
    public class DynamicWidgetsContainer : AbstractWidgetContainerBase, IWidgetContainer
    {
        protected override IList<IWidgetConfiguration> ObtainWidgets()
        {
            return _widgetService.GetRegisteredWidgets(_containerID);
        }

        protected override void AddWidgets(IList<IWidgetConfiguration> widgets)
        {
            for (int i = 0; i < widgets.Count; ++i)
            {
                CreateWidget(widgets[i], i);
            }
        }
    }

    public class DynamicWidgetsSeparatorContainer : AbstractWidgetContainerBase, IWidgetContainer
    {
        [SerializeField] Transform _separator;

        protected override IList<IWidgetConfiguration> ObtainWidgets()
        {
            return _widgetService.GetRegisteredWidgets(_containerID);
        }

        protected override void AddWidgets(IList<IWidgetConfiguration> widgets)
        {
            for (int i = 0; i < widgets.Count; ++i)
            {
                if (i > 0)
                {
                    // Widgets take even sibling indices and separators odd ones, so with three
                    // widgets the order widget, separator, widget, separator, widget sits at
                    // indices 0 through 4.
                    Instantiate(_separator, _container).SetSiblingIndex(i * 2 - 1);
                }
                CreateWidget(widgets[i], i * 2);
            }
        }
    }

    public class FixedWidgetsContainer : AbstractWidgetContainerBase, IWidgetContainer
    {
        [SerializeField] int _maxWidgets = 3;

        protected override IList<IWidgetConfiguration> ObtainWidgets()
        {
            IList<IWidgetConfiguration> registeredWidgets = _widgetService.GetRegisteredWidgets(_containerID);
            IWidgetConfiguration[] maxWidgets = new IWidgetConfiguration[_maxWidgets];

            for (int i = 0; i < registeredWidgets.Count; ++i)
            {
                // Position is 1-based, and a Position of 0 or above _maxWidgets throws
                // IndexOutOfRangeException. The service sorts by Position, then by descending
                // Weight, so the heaviest widget in each slot wins and later ones are dropped.
                int index = registeredWidgets[i].Position - 1;
                if (maxWidgets[index] == null)
                {
                    maxWidgets[index] = registeredWidgets[i];
                }
            }

            // Empty slots stay null; the base class does not count them and AddWidgets skips them,
            // which keeps each widget at its slot index.
            return maxWidgets.ToList();
        }

        protected override void AddWidgets(IList<IWidgetConfiguration> widgets)
        {
            for (int i = 0; i < widgets.Count; ++i)
            {
                if (widgets[i] != null) CreateWidget(widgets[i], i);
            }
        }
    }
}
