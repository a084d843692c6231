/*
 * A tutorial popup view tagged with the screen it belongs to. RemovePopup closes the current
 * dialog through a manager that its mediator sets, and Unload also deactivates the object.
 */
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace com.norvedor.videobingo.meta
{
    public class MetagameFTUEDialogSceneView : DialogSceneView
    {
        public ENUM_META_FTUE_SCREEN ScreenType;
        public Button ButtonClose;
        [HideInInspector]
        public DialogManager dialogManager;
        public void RemovePopup()
        {
            dialogManager.RemoveCurrent();
        }
        public override void Unload()
        {
            base.Unload();
            gameObject.SetActive(false);
        }
    }
}
