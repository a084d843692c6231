/*
 * View for one display: show a message, with or without icon IDs, or clear it. Unlike
 * IMessageDisplayExecutor, it takes no ID.
 */
namespace Raltero.Slots.MessageDisplay.Views {
    using System.Collections.Generic;

    public interface IMessageDisplayView {
        void Show(string message);

        void Clear();

        void ShowWithIcons(string message, List<string> iconsIds);
    }
}
