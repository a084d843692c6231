/*
 * Delegate running one win lines loop pass, taking a Completed callback.
 */
using System;

namespace Raltero.Slots.WinPresentation.Features.WinLines
{
    public delegate void StarWinLinesSingleLoop(Action Completed);
}
