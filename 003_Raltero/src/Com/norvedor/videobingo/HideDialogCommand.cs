/*
 * Logs a breadcrumb, then removes the current dialog through the dialog manager the base dialog
 * command supplies.
 */
using UnityEngine;

namespace com.norvedor.videobingo
{
    public class HideDialogCommand : VBDialogCommand
    {
        public override void Execute()
        {
            base.Execute();
            VBLog.LeaveBreadcrumb($"[HideDialogCommand]: hide current");
            dialogManager.RemoveCurrent();
        }

    }
    
}
