/*
 * Parameterless delegate that starts the bonus outro win lines loop.
 */
namespace Raltero.Slots.WinPresentation.Features.WinLines
{
    public delegate void StartBonusOutroWinLinesLoop();
}
