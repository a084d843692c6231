/*
 * Registers an IMessageDisplayView under a string ID.
 */
namespace Raltero.Slots.Messages {
    using Raltero.Slots.MessageDisplay.Views;

    public interface IMessageDisplayPresenter {
        void RegisterView(IMessageDisplayView messageDisplayView, string id);
    }
}
