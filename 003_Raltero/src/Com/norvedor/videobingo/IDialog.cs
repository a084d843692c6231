/*
 * Declares a dialog with load, unload, show and hide steps, a priority, its GameObject, and a
 * value object whose type string identifies it.
 */
using com.norvedor.videobingo.zenject;
using UnityEngine;

namespace com.norvedor.videobingo
{
    public interface IDialog 
    {
        IDialogVO vo { get; set; }

        void Load();

        void Unload();

        void Show();

        void Hide();

        ENUM_DIALOG_PRIORITY priority();

        GameObject gameObj { get; }

    }

    public interface IDialogVO
    {
        string type { get; }
    }
}
