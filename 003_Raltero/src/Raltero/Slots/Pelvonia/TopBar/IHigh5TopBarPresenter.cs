/*
 * Takes ShowMessage with an int type index and raises MessageRequested with an int.
 */
namespace Raltero.Slots.Pelvonia.TopBar {
    using System;

    public interface IHigh5TopBarPresenter {
        event Action<int> MessageRequested;

        void ShowMessage(int typeIndex);
    }
}
