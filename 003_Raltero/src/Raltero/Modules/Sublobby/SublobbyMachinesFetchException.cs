/*
 * Empty exception type that FetchMachines logs when loading machine configs fails.
 */
using System;

namespace Raltero.Modules.Sublobby
{
    public class SublobbyMachinesFetchException : Exception { }
}
