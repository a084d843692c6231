/*
 * Gives the injected dialog view its data object, logs the view's GameObject name and passes the
 * view to the dialog manager to add.
 */
using Zenject;
using UnityEngine;

namespace com.norvedor.videobingo
{
    public class ShowDialogCommand : VBDialogCommand
    {
        [Inject] public IDialogVO vo { get; set; }
        [Inject] public IDialog view { get; set; }

        public override void Execute()
        {
            base.Execute();

            view.vo = vo;
            VBLog.LeaveBreadcrumb($"[ShowDialogCommand]: {view.gameObj.name}");
            dialogManager.AddDialog(view);
        }
    }
}
