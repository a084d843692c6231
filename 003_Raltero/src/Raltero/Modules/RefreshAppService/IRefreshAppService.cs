/*
 * Declares flags for background mode and required restart, a forced restart call and a
 * restart-triggered event.
 */
using System;

namespace Raltero.Modules.RefreshAppService
{
    public interface IRefreshAppService
    {
        bool AppEnteredBackgroundMode { get; }
        bool AppShouldRestart { get; }

        void ForceRestart();

        event Action RestartAppTriggeredEvent;
    }
}
