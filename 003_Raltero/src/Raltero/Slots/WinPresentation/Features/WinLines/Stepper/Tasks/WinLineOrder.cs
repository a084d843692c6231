/*
 * Sorts win lines either by total win or by line id.
 */
namespace Raltero.Slots.WinPresentation.Features.WinLines.Stepper.Tasks
{
    public enum WinLineOrder { TOTAL_WIN, LINE_ID }
}
