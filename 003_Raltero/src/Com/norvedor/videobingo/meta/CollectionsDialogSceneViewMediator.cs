/*
 * Wires the collections dialog to game signals. A single unlock updates the view and sends
 * analytics, a batch status update goes straight to the view, and the view's close signal removes
 * the current dialog through the dialog manager.
 */
using Zenject;

namespace com.norvedor.videobingo.meta
{
    public class CollectionsDialogSceneViewMediator : DialogSceneViewMediator
    {
        private CollectionsDialogSceneView _view;

        [Inject]
        private CommonGameObjectRefs commonGameObjectRefs;
        [Inject]
        private DialogManager dialogManager;

        [Inject]
        public new CollectionsDialogSceneView view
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
        public CollectionUnlocked collectionUnlocked
        {
            get; set;
        }
        [Inject]
        public UpdateUnlockedCollectionStatus updateUnlockedCollectionStatus
        {
            get; set;
        }
        [Inject]
        public VbSendAnalytics sendAnalytics
        {
            get; set;
        }

        public override void OnInit()
        {
            base.OnInit();
            // InitView creates closeSignal and the item list, so it must come before the listener
            // wiring below.
            view.InitView();
            collectionUnlocked.AddListener(OnCollectionUnlocked);
            updateUnlockedCollectionStatus.AddListener(view.UpdateUnlockedCollections);
            view.closeSignal.AddListener(OnClickCloseBtn);
        }

        void OnCollectionUnlocked(int id)
        {
            view.OnCollectionUnlocked(id);
            // Gives "none" when no item carries the id.
            string collectionName = view.CollectionIdToName(id);
            // Each unlock sends two CollectionItem events, first tagged "unlock" and then "add",
            // both carrying the collection name.
            VbAnalyticsVO unlockEvent = new VbAnalyticsVO(VB_ANALYTICS_EVENTS.CollectionItem, new object[] { collectionName, "unlock" });
            sendAnalytics.Dispatch(unlockEvent);
            VbAnalyticsVO addEvent = new VbAnalyticsVO(VB_ANALYTICS_EVENTS.CollectionItem, new object[] { collectionName, "add" });
            sendAnalytics.Dispatch(addEvent);
        }

        protected override void OnUnload()
        {
            base.OnUnload();
            // Puts the dialog back at its starting position, so the next show begins from there.
            view.transform.localPosition = view.initPosition;
        }

        void OnClickCloseBtn()
        {
            dialogManager.RemoveCurrent();
        }
    }
}
