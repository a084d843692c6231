/*
 * Scene installer that hands the bit mask picked in the inspector to LogFilterInstaller, which
 * copies it into Log's global filter.
 */
using Raltero.Slots.Utils;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.Logging
{
    public class LogFilterConfig : MonoInstaller
    {
        [BitMaskSelector(typeof(Log.FilterValues))]
        public int LogFilter;
        public override void InstallBindings()
        {
            Container.Install<LogFilterInstaller>(new object[]
            {
                LogFilter
            });
        }
    }
}
