/*
 * Exception type that only passes its message on to the base Exception.
 */
using System;

namespace Raltero.Slots.Tiles.Factories.Exceptions
{
    public class ReelSymbolInPrefabMapNotFoundException : Exception
    {
        public ReelSymbolInPrefabMapNotFoundException(string message) : base(message)
        {
            
        }
    }
}
