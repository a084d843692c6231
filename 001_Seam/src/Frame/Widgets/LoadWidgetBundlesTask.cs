/*
 * Builds task sequences that load or unload the asset bundle of each widget registered with the
 * widget service at construction time. Each bundle is paired with a feature config keyed by the
 * widget's active key. The unload variants keep either only the widgets whose bundle auto-closes
 * after instantiation, or only those whose bundle does not.
 */
using Frame.AssetLoading;
using Frame.FeatureConfig;
using Frame.Orchestration;
using Zenject;


namespace Frame.Widgets
{
    public class LoadWidgetsBundlesTask : TaskSequence
    {
        public LoadWidgetsBundlesTask(DiContainer container, IWidgetService widgetService)
        {
            foreach (IWidgetModel widget in widgetService.RegisteredWidgets)
            {
                // The DI container builds each task and passes the bundle name and feature config
                // as extra constructor arguments.
                AddTask(container.Instantiate<LoadFeatureBundleTask>(new object[]{widget.AssetBundleName,  new FeatureConfig.FeatureConfig(widget.FeatureActiveKey)}));
            }
        }
    }

    public abstract class UnloadWidgetsBundlesTask : TaskSequence
    {
        public UnloadWidgetsBundlesTask(DiContainer container, IWidgetService widgetService)
        {
            foreach (IWidgetModel widget in widgetService.RegisteredWidgets)
            {
                // FilterWidget is called from the base constructor, before the subclass
                // constructor body runs; the overrides only read the widget, so they need no
                // subclass state.
                if(FilterWidget(widget)) AddTask(container.Instantiate<UnloadFeatureBundleTask>(new object[]{widget.AssetBundleName,  new FeatureConfig.FeatureConfig(widget.FeatureActiveKey)}));
            }
        }

        protected abstract bool FilterWidget(IWidgetModel w);
    }

    public class UnloadAutocloseWidgetsBundlesTask : UnloadWidgetsBundlesTask
    {
        public UnloadAutocloseWidgetsBundlesTask(DiContainer container, IWidgetService widgetService) : base(container, widgetService)
        {
        }

        protected override bool FilterWidget(IWidgetModel w)
        {
            return w.AutoCloseBundleOnInstantiate;
        }
    }

    public class UnloadNonAutocloseWidgetsBundlesTask : UnloadWidgetsBundlesTask
    {
        public UnloadNonAutocloseWidgetsBundlesTask(DiContainer container, IWidgetService widgetService) : base(container, widgetService)
        {
        }

        protected override bool FilterWidget(IWidgetModel w)
        {
            return !w.AutoCloseBundleOnInstantiate;
        }
    } 
    
    
}
