/*
 * Shows a message, with or without icon IDs, or clears it, each on a display chosen by a string
 * ID.
 */
namespace Raltero.Slots.MessageDisplay {
    using System.Collections.Generic;

    public interface IMessageDisplayExecutor {
        void Show(string message, string id);

        void Clear(string id);

        void ShowWithIcons(string message, string id, List<string> iconsIds);
    }
}
