/*
 * Map view that owns the decorative options dialog and the reference cache its nodes draw from,
 * and opens the dialog through a ShowDialogSignal that must be assigned before
 * ShowDecorativeOptionsDialog is called. Cleanup destroys each node component and the cache, then
 * forces a garbage collection and unloads unused assets.
 */
using UnityEngine;

namespace com.norvedor.videobingo.meta.hiddenobject
{
    public class MetaProgressionMapView : ProgressionMapSceneView
    {
        public DecorativeOptionsDialog decorativeOptionsDialog;
        public HiddenObjectReferenceCache referenceCache;
        public ShowDialogSignal showDialogSignal;

        public override bool InitView()
        {
            base.InitView();
            return true;
        }

        public void ShowDecorativeOptionsDialog()
        {
            // The dialog is opened with an empty DialogVO.
            showDialogSignal.Dispatch(new DialogVO(), decorativeOptionsDialog);
        }

        public override void Cleanup()
        {
            try
            {
                foreach (NodeSceneView node in nodes)
                {
                    Destroy(node);
                }

                base.Cleanup();
                Destroy(referenceCache);
                referenceCache = null;
                decorativeOptionsDialog = null;
                System.GC.Collect();
                Resources.UnloadUnusedAssets();
            }
            catch (System.Exception e)
            {
                VBLog.LogHandledException(new LogException("[MetaProgressionMapView]: Cleanup: Error", e));
            }
        }
    }
}
