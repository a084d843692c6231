/*
 * Base for views that hold widgets. It registers with the widget service on injection, and on each
 * repaint it destroys its children, asks the subclass for the configurations to show, and lets the
 * subclass place them. Widgets appear asynchronously, so it counts finished instantiations and
 * folds repaint requests that arrive meanwhile into one follow-up repaint.
 */
using System.Collections.Generic;
using System.Linq;
using Frame.AssetLoading;
using UnityEngine;
using Zenject;

namespace Frame.Widgets
{
    public abstract class AbstractWidgetContainerBase : MonoBehaviour, IWidgetContainer
    {
        [SerializeField] protected Transform _container;
        [SerializeField] protected string _containerID;

        /// <summary>
        /// Number of non-null configurations from the last repaint; slots a subclass leaves null
        /// are not counted.
        /// </summary>
        int _widgetCount;

        protected IWidgetService _widgetService;
        protected IAssetLoadingService _assetsService;
        protected abstract IList<IWidgetConfiguration> ObtainWidgets();
        protected abstract void AddWidgets(IList<IWidgetConfiguration> widgets);

        public string WidgetContainerID => _containerID;
        public bool ContainsWidgets => _widgetCount != 0;
        public Transform ContainerTransform => _container;
        //--------------------------------------------------------------------------------------
        [Inject]
        void Init(IWidgetService widgetService, IAssetLoadingService assetLoadingService)
        {
            _widgetService = widgetService;
            _assetsService = assetLoadingService;
            _widgetService.RegisterContainer(this);
        }

        protected virtual void OnDestroy()
        {
            _widgetService.UnRegisterContainer(this);
        }
        //--------------------------------------------------------------------------------------
        int repaintQueries = 0;
        int instantiatedWidgets = 0;
        public void RepaintWidgets()
        {
            // Only the first request does the work; later ones are just counted until it finishes.
            // For example, three calls made while widgets load leave repaintQueries at 3, and when
            // loading ends one more repaint runs.
            repaintQueries++;

            if (repaintQueries > 1) return;

            RemoveAllChildren();
            instantiatedWidgets = 0;

            IList<IWidgetConfiguration> widgetsToShow = ObtainWidgets();
            _widgetCount = widgetsToShow.Count(t => t != null);

            AddWidgets(widgetsToShow);

            // With nothing to instantiate, no callback will arrive, so pending requests are
            // settled here.
            if (_widgetCount == 0)
            {
                UpdateRepaintsQueries();
            }
        }

        void OnWidgetInstantiated()
        {
            instantiatedWidgets++;
            
            // The repaint counts as done once callbacks reach the number of non-null
            // configurations.
            if (instantiatedWidgets >= _widgetCount)
            {
                UpdateRepaintsQueries();
            }
        }

        public bool CanHide { get; protected set; }
        public virtual void Hide()
        {

        }

        public virtual void Show()
        {

        }

        protected void CreateWidget(IWidgetConfiguration widget, int childIndex)
        {
            widget.Widget.AddToContainer(this, childIndex, OnWidgetInstantiated);
        }

        private void UpdateRepaintsQueries()
        {
            // Reset before recursing so the new RepaintWidgets call starts from a count of 1 and
            // proceeds.
            bool executeRepaint = repaintQueries> 1;
            repaintQueries = 0;

            if (executeRepaint) RepaintWidgets();
        }

        void RemoveAllChildren()
        {
            // Walks backwards from the last child and destroys separators and widgets alike
            // through the asset service.
            for (int i = _container.childCount - 1; i >= 0; i--)
            {
                _assetsService.DestroyInstance(_container.GetChild(i).gameObject);
            }
        }
    }
}
