/*
 * Holds the milestone-complete popups in list order, initializes each one, and picks the popup for
 * a milestone id by its index in the list.
 */
using com.norvedor.videobingo;
using System.Collections.Generic;

namespace com.norvedor.videobingo.meta
{
    public class MilestoneCompletePopup : VBSceneView
    {
        public List<DialogSceneView> popups = new List<DialogSceneView>();

        public override bool InitView()
        {
            base.InitView();
            foreach(DialogSceneView view in popups)
            {
                view.Init();
            }
            return true;
        }

        public DialogSceneView GetDialogById(int mileStoneId)
        {
            // An id of -1 selects the last popup. With four popups, ids 0 to 3 map to their own
            // index and -1 maps to index 3.
            if (mileStoneId==-1)
            { 
                return popups[popups.Count-1]; 
            }
            else
            {
                if (mileStoneId>=popups.Count)
                {
                    VBLog.LogHandledException(new System.Exception($"Missing Popup for MileStoneID : {mileStoneId}"));
                }
                return popups[mileStoneId];
            }
        }

        public override void Cleanup()
        {
            base.Cleanup();
            popups.Clear();
        }
    }

}
