/*
 * Parameterless delegate that starts the win lines loop.
 */
namespace Raltero.Slots.WinPresentation.Features.WinLines
{
    public delegate void StartWinLinesLoop();
}
