/*
 * Broadcasts "OnShowPopup" with this object's name. The method is private, so it is reached by
 * name, for example through SendMessage or an animation event.
 */
using UnityEngine;

using Messenger = Raltero.Common.Messenger.Messenger;
using MessengerMode = Raltero.Common.Messenger.MessengerMode;

public class DwPokerHandResultPopup : MonoBehaviour
{
    private void OnShowPopup()
    {
        Raltero.Common.Messenger.Messenger<string>.Broadcast("OnShowPopup", this.gameObject.name, MessengerMode.DONT_REQUIRE_LISTENER);
    }
} // end of class DwPokerHandResultPopup
