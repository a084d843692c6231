/*
 * Connects the collection panel view to the ShowCollectionsPanel signal. When the view fires its
 * showCollectionsSignal, the mediator asks for the collections dialog to be shown, passing the
 * view's collectionsView as that dialog.
 */
using Zenject;

namespace com.norvedor.videobingo.meta
{
    public class CollectionPanelSceneMediator : VBSceneMediator
    {
        private CollectionPanelSceneView _view;
        private DialogVO badgeDialogVO;

        [Inject]
        public new CollectionPanelSceneView view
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
        public ShowCollectionsPanel showBadgesPanel
        {
            get; set;
        }

        public override void OnInit()
        {
            base.OnInit();
            // One DialogVO is built here and reused for every show request.
            badgeDialogVO = new DialogVO();
            // InitView creates showCollectionsSignal, so it must run before the listener is added
            // below.
            view.InitView();
            view.showCollectionsSignal.AddListener(OnShowCollections);
        }

        void OnShowCollections()
        {
            showBadgesPanel.Dispatch(badgeDialogVO, view.collectionsView);
        }
    }
}
