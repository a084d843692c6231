/*
 * Writes the injected mask into Log.LogFilterMask at install time, replacing whatever mask later
 * log calls would otherwise use.
 */
using Zenject;

namespace Raltero.Slots.Logging
{
    public class LogFilterInstaller : Installer
    {
        public int LogFilter;
        
        public LogFilterInstaller(int logFilter)
        {
            LogFilter = logFilter;
        }
        public override void InstallBindings()
        {
            Log.LogFilterMask = LogFilter;
        }
    }
}
