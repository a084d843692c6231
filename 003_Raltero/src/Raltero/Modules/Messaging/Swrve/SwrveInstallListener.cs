/*
 * Opens the store URL for Swrve install buttons and always reports the action as handled.
 */
using UnityEngine;
using SwrveUnity.Messaging;

namespace Raltero.Modules.Messaging.Swrve
{
    public class SwrveInstallListener : ISwrveInstallButtonListener
    {
        public bool OnAction(string appStoreUrl)
        {
            Application.OpenURL(appStoreUrl);
            return true;
        }
    }
}
