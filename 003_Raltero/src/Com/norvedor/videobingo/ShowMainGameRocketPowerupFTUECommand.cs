using UnityEngine;

namespace com.norvedor.videobingo
{
    public class ShowMainGameRocketPowerupFTUECommand : VBFTUEDialogCommand
    {
        public override void Execute()
        {
            base.Execute();
            VBLog.LeaveBreadcrumb("[ShowMainGameRocketPowerupFTUECommand]");
        }

        /// <summary>
        /// Names the spawned object and attaches the rocket power-up tutorial view as its dialog.
        /// </summary>
        protected override FTUEDialog AttachView(GameObject go)
        {
            go.name = "MainGame-RocketPowerup-FTUE";
            return go.AddComponent<RocketPowerupFTUEView>();
        }
    }
}
