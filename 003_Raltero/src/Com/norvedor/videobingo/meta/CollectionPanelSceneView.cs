/*
 * Holds the panel's nested collections dialog and a parameterless signal that ShowBadgesView
 * fires, so the mediator can open that dialog.
 */
using com.norvedor.videobingo.zenject;

namespace com.norvedor.videobingo.meta
{
    public class CollectionPanelSceneView : VBSceneView
    {
        public CollectionsDialogSceneView collectionsView;
        public Signal showCollectionsSignal;

        public override bool InitView()
        {
            base.InitView();
            showCollectionsSignal = new Signal();
            // The nested dialog is initialized together with the panel.
            collectionsView.Init();
            return true;
        }

        public void ShowBadgesView()
        {
            showCollectionsSignal.Dispatch();
        }

        /// <summary>
        /// Drops the signal after base cleanup; any exception is logged instead of rethrown.
        /// </summary>
        public override void Cleanup()
        {
            try
            {
                base.Cleanup();
                showCollectionsSignal = null;
            }
            catch (System.Exception e)
            {
                VBLog.LogHandledException(new LogException("[CollectionPanelSceneView]: Cleanup: Error", e));
            }
        }
    }
}
