/*
 * Parameterless task delegate, tagged AbortWinLines, that aborts the win lines presentation.
 */
using Raltero.Slots.GameStates.SerializableConfig;

namespace Raltero.Slots.WinPresentation.Features.WinLines
{
    [SPKTask("AbortWinLines")]
    public delegate void AbortWinLinesPresentation();
}
