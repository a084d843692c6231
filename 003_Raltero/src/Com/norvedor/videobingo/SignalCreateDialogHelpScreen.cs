/*
 * A signal for creating the help-screen dialog, carrying its dialog value object and the dialog.
 */
using com.norvedor.videobingo.zenject;

namespace com.norvedor.videobingo
{
    public class SignalCreateDialogHelpScreen : Signal<IDialogVO, IDialog>
    {
    }
}
