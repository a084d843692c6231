/*
 * Indicates one win line from a BinaryWinlineVO, and stops indicating on request.
 */
using Raltero.Slots.WinPresentation.Features.WinLines.Stepper.Data;
namespace Raltero.Slots.WinPresentation.Features.WinLines.Stepper.Views
{
    public interface ILineIndicatorStepperExecutor
    {
        void IndicateWinline(BinaryWinlineVO vo);
        void Stop();
    }
}
