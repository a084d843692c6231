/*
 * Runs the base FTUE dialog step then logs; AttachView renames the given GameObject and adds
 * MainGameDaubFTUEView, returned as its FTUE dialog.
 */
using UnityEngine;

namespace com.norvedor.videobingo
{
    public class ShowMainGameDaubFTUECommand : VBFTUEDialogCommand
    {
        public override void Execute()
        {
            base.Execute();
            VBLog.LeaveBreadcrumb("[ShowMainGameDaubFTUECommand]");
        }

        protected override FTUEDialog AttachView(GameObject go)
        {
            go.name = "MainGame-Daub-FTUE";
            return go.AddComponent<MainGameDaubFTUEView>();
        }
    }
}
