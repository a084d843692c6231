/*
 * Attaches a display name string to an installer class, fixed at construction and exposed
 * read-only through Name.
 */
using System;

namespace Raltero.Slots.Installers
{
    public class SPKConfigurationInstallerName : Attribute
    {
        private string name;

        public string Name => name;

        public SPKConfigurationInstallerName(string name)
        {
            this.name = name;
        }
    }
}
