/*
 * Logs a breadcrumb and has the dialog manager show its full-screen blocker;
 * HideFullScreenRaycastBlockerCommand clears it through ClearBlockers.
 */
using com.norvedor.framelib;
using UnityEngine;
using Zenject;


namespace com.norvedor.videobingo
{
    public class ShowFullScreenRaycastBlockerCommand : VBCommand
    {
        [Inject] private CommonGameObjectRefs commonGameObjectRefs { get; set; }
        [Inject] private DialogManager dialogManager { get; set; }


        public override void Execute()
        {
            base.Execute();
            VBLog.LeaveBreadcrumb($"[ShowFullScreenRaycastBlockerCommand]");
            dialogManager.ShowFullScreenBlocker();
        }
      
    }
    
}
