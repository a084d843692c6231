/*
 * Shows a win message for a WinLineVO and hides it again.
 */
using Raltero.Slots.Services.SpinService.Data;

namespace Raltero.Slots.WinPresentation.Features.WinLines
{
    public interface IWinMessagePresenter
    {
        void Show(WinLineVO winLineVO);
        void Hide();
    }
}
