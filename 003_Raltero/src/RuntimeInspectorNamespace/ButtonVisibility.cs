/*
 * Flags for button visibility; the value 3 sets both states and 0 sets neither.
 */
using System;

namespace RuntimeInspectorNamespace
{
    [Flags]
    public enum ButtonVisibility
    {
        None = 0,
        InitializedObjects = 1,
        UninitializedObjects = 2
    }
}
