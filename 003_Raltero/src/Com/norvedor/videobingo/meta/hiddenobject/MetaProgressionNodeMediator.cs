/*
 * Hands the injected progression model and asset manager to its node view before calling InitView.
 * The view's status updates read the model, and its completion effect loads a prefab through the
 * asset manager.
 */
using Zenject;

namespace com.norvedor.videobingo.meta.hiddenobject
{
	public class MetaProgressionNodeMediator : NodeSceneViewMediator
	{
        private MetaProgressionNodeView _view;

        [Inject]
        public MetaProgressionNodeView view
        {
            get
            {
                return this._view;
            }
            set
            {
                this._view = value;
                base.view = this._view;
            }
        }

        [Inject]
        public INodeProgressionModel progressionModel { get; set; }

        [Inject]
        public MetaHiddenObjectAssets assetManager { get; set; }


        public override void OnInit()
        {
            base.OnInit();

            view.progressionModel = progressionModel;
            view.assetManager = assetManager;
            view.InitView();
        }
    }
}
