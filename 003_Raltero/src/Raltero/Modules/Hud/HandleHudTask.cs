/*
 * Timed task that shows or hides the HUD. Showing completes at once, while hiding completes only
 * when the controller calls back after its hide delay.
 */
using Frame.Orchestration;

namespace Raltero.Modules.Hud
{
    public class HandleHudTask : TimedAbstractTask
    {
        private readonly IHudController _hud;
        private readonly bool _show;

        public HandleHudTask(bool show, IHudController hud)
        {
            _hud = hud;
            _show = show;
        }

        public override void Execute()
        {
            base.Execute();
            if (_show)
            {
                _hud.Show();
                Complete();
            }
            else
            {
                _hud.Hide(Complete);
            }
        }
    }
}
