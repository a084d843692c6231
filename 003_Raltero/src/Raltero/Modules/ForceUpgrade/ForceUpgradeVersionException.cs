/*
 * Exception logged when the force-upgrade version check fails, carrying the version string in its
 * message.
 */
using System;

namespace Raltero.Modules.ForceUpgrade
{
    public class ForceUpgradeVersionException : Exception
    {
        public ForceUpgradeVersionException(string version)
            : base(string.Format("Invalid version number - {0}", version))
        {
        }
    }
}
