/*
 * Bit flags that combine: for example HideHeader | HideAddButton gives 6, and None is 0.
 */
using System;

namespace Raltero.Slots.Utils
{
    [Flags]
    public enum ListPropertyOptions
    {
        None = 0,
        NotDraggable = 1,
        HideHeader = 2,
        HideAddButton = 4,
        HideRemoveButton = 8
    }
}
