using Zenject;

namespace com.norvedor.videobingo
{
    /// <summary>
    /// Base for the commands that add or remove dialogs through the scene's DialogManager.
    /// </summary>
    public class VBDialogCommand : VBCommand
    {
        [Inject] protected DialogManager dialogManager { get; set; }
    }
}
