/*
 * Runs the base FTUE dialog step then logs; AttachView renames the given GameObject and adds
 * EaglePowerupFTUEView, returned as its FTUE dialog.
 */
using UnityEngine;

namespace com.norvedor.videobingo
{
    public class ShowMainGameEaglePowerupFTUECommand :VBFTUEDialogCommand
    {
        public override void Execute(){
            base.Execute();
            VBLog.LeaveBreadcrumb("[ShowMainGameEaglePowerupFTUECommand]");
        }

        protected override FTUEDialog AttachView(GameObject go){
            go.name = "MainGame-EaglePowerup-FTUE";
            return go.AddComponent<EaglePowerupFTUEView>();
        }
    }
}
