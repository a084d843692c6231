using UnityEngine;

namespace com.norvedor.videobingo
{
    public class ShowWagerScreenFTUECommand : VBFTUEDialogCommand
    {
        public override void Execute()
        {
            base.Execute();
            VBLog.LeaveBreadcrumb("[ShowWagerScreenFTUECommand]");
        }

        /// <summary>
        /// Names the spawned object and attaches the wager screen tutorial view as its dialog.
        /// </summary>
        protected override FTUEDialog AttachView(GameObject go)
        {
            go.name = "WagerScreen-FTUE";
            return go.AddComponent<WagerScreenFTUEView>();
        }
    }
}
