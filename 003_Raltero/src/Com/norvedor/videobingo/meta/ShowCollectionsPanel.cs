/*
 * Declares a signal carrying a dialog value object and the dialog to show.
 */
using com.norvedor.videobingo.zenject;

namespace com.norvedor.videobingo.meta
{
    public class ShowCollectionsPanel : Signal<IDialogVO, IDialog>
    {
    }
}
