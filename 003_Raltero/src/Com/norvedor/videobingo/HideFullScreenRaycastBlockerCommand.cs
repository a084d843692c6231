/*
 * Logs a breadcrumb and clears the dialog manager's blockers, undoing what
 * ShowFullScreenRaycastBlockerCommand shows through ShowFullScreenBlocker.
 */
using com.norvedor.framelib;
using UnityEngine;
using Zenject;
using com.norvedor.videobingo;


namespace com.norvedor.videobingo
{
    public class HideFullScreenRaycastBlockerCommand : VBCommand
    {
        [Inject] private CommonGameObjectRefs commonGameObjectRefs { get; set; }
        [Inject] private DialogManager dialogManager { get; set; }


        public override void Execute()
        {
            base.Execute();
            VBLog.LeaveBreadcrumb($"[HideFullScreenRaycastBlockerCommand]");
            dialogManager.ClearBlockers();
        }
      
    }
    
}
