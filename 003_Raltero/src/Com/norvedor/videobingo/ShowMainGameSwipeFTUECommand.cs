/*
 * Shows the main-game swipe tutorial through the base FTUE dialog command and supplies the view it
 * attaches.
 */
using UnityEngine;
using Zenject;

namespace com.norvedor.videobingo
{
    public class ShowMainGameSwipeFTUECommand : VBFTUEDialogCommand
    {
        public override void Execute()
        {
            base.Execute();
            VBLog.LeaveBreadcrumb("[ShowMainGameSwipeFTUECommand]");
        }

        /// <summary>
        /// Renames the given object and adds a new swipe view component on each call.
        /// </summary>
        protected override FTUEDialog AttachView(GameObject go)
        {
            go.name = "MainGame-Swipe-FTUE";
            return go.AddComponent<MainGameFTUESwipeView>();
        }
    }
}
