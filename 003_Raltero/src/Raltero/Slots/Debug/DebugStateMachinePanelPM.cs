/*
 * Relays a clear-tasks request: ClearTasks raises ClearTasksRequested for any listeners, and
 * Dispose removes them all.
 */
using System;

namespace Raltero.Slots.Debug
{
    public class DebugStateMachinePanelPM : IDisposable
    {
        public event Action ClearTasksRequested;
        public void ClearTasks()
        {
            ClearTasksRequested?.Invoke();
        }

        public void Dispose()
        {
            ClearTasksRequested = null;
        }
    }
}
