/*
 * Mediates a single collection item view; its only work is calling InitView when the mediator
 * initializes, which puts the item into its locked state.
 */
using Zenject;

namespace com.norvedor.videobingo.meta
{
    public class CollectionSceneViewMediator : VBSceneMediator
    {
        private CollectionSceneView _view;

        [Inject]
        public new CollectionSceneView view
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

        public override void OnInit()
        {
            base.OnInit();
            view.InitView();
        }
    }
}
