/*
 * Drives the paytable view: show, close, toggle visibility, page forward or backward, and report
 * through IsShowing whether it is up.
 */
namespace Raltero.Slots.GameFeatures.Paytable {

    public interface IPaytableExecutor {

        void ShowPaytable();

        void ClosePaytable();

        void ToggleVisibility();

        void PageForward();

        void PageBackward();

        bool IsShowing { get; }
    }
}
