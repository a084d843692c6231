/*
 * Orchestration task that asks the native interface whether guest mode is needed, enables it if
 * so, and completes synchronously within the same Execute call.
 */
using Frame.Orchestration;
using Frame.Orchestration.Serializable;

namespace Frame.Device
{
    [Task("EnableGuestModeIfNeeded", "Frame.Device")]
    public class EnableGuestModeIfNeededTask : TimedAbstractTask
    {
        private readonly INativeInterface _nativeInterface;

        public EnableGuestModeIfNeededTask(INativeInterface nativeInterface)
        {
            _nativeInterface = nativeInterface;
        }

        public override void Execute()
        {
            base.Execute();
            if (_nativeInterface.ShouldEnableGuestMode())
            {
                _nativeInterface.EnableGuestMode();
            }
            
            Complete();
        }
    }
}
