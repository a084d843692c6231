/*
 * Exception for a sublobby machine id that is not found in the loaded asset bundles; its message
 * quotes the id.
 */
using System;

namespace Raltero.Modules.Sublobby
{
    public class SublobbyMachineInstantiationException : Exception
    {
        public SublobbyMachineInstantiationException(string machineID) : 
            base($"Sublobby machine with id \"{machineID}\" not found inside the loaded asset bundles ")
        {
        }
    }
}
